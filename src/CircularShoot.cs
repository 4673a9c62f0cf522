/*
 * Card power that fires a ring of projectiles from the skill start point, all with the same speed
 * and level-scaled damage, then destroys the card.
 */
using UnityEngine;

public class CircularShoot : CardTemplate {

	public Projectile projectilPrefab;
	public AudioClip soundFX;

	public int damage;
	public int damagePerLevel;
	private int totalDamage;

	public float projectilSpeed = 2f;

	private Transform spawnTransform;
	private SkillsFX skillsFX;



	private void Awake(){
		skillsFX = FindObjectOfType<SkillsFX> ();
		spawnTransform = GameObject.FindGameObjectWithTag ("SkillStartPoint").transform;

	}

	public override void TriggerPower() {

		base.TriggerPower ();

		totalDamage = damage + (damagePerLevel * currentLevel);

		skillsFX.PlayClip (soundFX);

		Quaternion rotacion = Quaternion.identity;
	
		// Twelve shots turned 30 degrees apart about the up axis cover the full 360 degrees; the
		// first fires along the identity rotation.
		for (int i = 0; i < 12; i++) {
		


			Projectile projectil = Instantiate (projectilPrefab, spawnTransform.position, rotacion);
			projectil.setVelocity (projectilSpeed);
			projectil.setDamage (totalDamage);
			rotacion *= Quaternion.Euler (Vector3.up * 30);

		}
			
		DestroyCard ();

	}
}
