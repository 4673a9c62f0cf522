/*
 * Card power that places the prefab at ground level under the skill start point and gives its
 * MineExplosion the radius, fixed damage and fuse time, then destroys the card.
 */
using UnityEngine;

public class PlasmaBombCard : CardTemplate {

	public float explosionDistance = 1.5f;
	public float msUntilExplosion = 3000f;

	public GameObject minePrefab;
	public int damage;
	private Transform spawnTransform;

	private void Awake(){
		spawnTransform = GameObject.FindGameObjectWithTag ("SkillStartPoint").transform;
	}

	public override void TriggerPower(){
		base.TriggerPower ();

		Vector3 spawnPosition = new Vector3(spawnTransform.position.x, 0f, spawnTransform.position.z);

		GameObject newCollider = Instantiate (minePrefab, spawnPosition, spawnTransform.rotation);
		// No null check follows, so the prefab must carry MineExplosion. Damage ignores the card
		// level.
		MineExplosion mineCollider = newCollider.GetComponent<MineExplosion> ();

		mineCollider.explosionDistance = explosionDistance;
		mineCollider.damage = damage;
		mineCollider.msUntilExplosion = msUntilExplosion;

		DestroyCard ();
	}
}
