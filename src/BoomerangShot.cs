/*
 * Card power that fires one boomerang projectile from the gun muzzle with its speed, level-scaled
 * damage and hit count set, then destroys the card.
 */
using UnityEngine;

public class BoomerangShot : CardTemplate {

	public Projectile projectilPrefab;
	public AudioClip soundFX;

	public int damage;
	public int damagePerLevel;
	public int boomerangHits;
	public float projectilSpeed = 2f;

	private Transform gunMuzzle;
	private SkillsFX skillfx;

	private void Awake(){
		skillfx = FindObjectOfType<SkillsFX> ();
		gunMuzzle = GameObject.FindGameObjectWithTag ("GunMuzzle").transform;
	}

	public override void TriggerPower (){

		base.TriggerPower ();

		skillfx.PlayClip (soundFX);

		// The as cast yields null unless projectilPrefab is a BoomerangProjectile, so the prefab
		// must be one.
		BoomerangProjectile projectil = Instantiate (projectilPrefab, gunMuzzle.position, gunMuzzle.rotation) as BoomerangProjectile;
		projectil.setVelocity (projectilSpeed);
		projectil.setDamage (damage + (damagePerLevel * currentLevel));
		projectil.SetBoomerangHits (boomerangHits);

		DestroyCard ();

	}
}
