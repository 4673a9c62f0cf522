/*
 * Card power that places a mine prefab on the ground under the skill start point, passes it the
 * fuse time, level-scaled damage and radius through its MineExplosion component, plays a clip and
 * destroys the card.
 */
using UnityEngine;

public class Mine : CardTemplate {

	public GameObject minePrefab;
	public int damage;
	public int damagePerLevel;
	public AudioClip soundFX;

	public float explosionDistance = 1.5f;
	public float msUntilExplosion = 3000f;

	private Transform spawnTransform;
	private SkillsFX skillsFX;

	private void Awake(){
		skillsFX = FindObjectOfType<SkillsFX> ();
		spawnTransform = GameObject.FindGameObjectWithTag ("SkillStartPoint").transform;
	}

	public override void TriggerPower(){
		base.TriggerPower ();

		Vector3 spawnPosition = new Vector3(spawnTransform.position.x, 0f, spawnTransform.position.z);

		GameObject newCollider = Instantiate (minePrefab, spawnPosition, spawnTransform.rotation);

		MineExplosion mineCollider = newCollider.GetComponent<MineExplosion> ();

		// Without a MineExplosion the mine is still placed but keeps the prefab's own settings.
		if (mineCollider != null) {
			mineCollider.msUntilExplosion = msUntilExplosion;
			mineCollider.damage = damage + (damagePerLevel * currentLevel);
			mineCollider.explosionDistance = explosionDistance;

		}
			

		skillsFX.PlayClip (soundFX);

		DestroyCard ();
	}
}
