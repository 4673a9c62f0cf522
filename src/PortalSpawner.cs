/*
 * Card power that places the prefab at ground level under the skill start point, adds level-scaled
 * uses to its PortalManager, plays a clip and destroys the card.
 */
using UnityEngine;

public class PortalSpawner : CardTemplate {

	public GameObject minePrefab;
	public int damage;
	public int usosPerLevel;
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

		PortalManager portal = newCollider.GetComponent<PortalManager> ();

		if (portal != null) {
			// This adds to the prefab's own count instead of replacing it: a base of 3 with 2 per
			// level at level 2 gives 7 uses.
			portal.usosAntesDeDestruirse += currentLevel * usosPerLevel;

		}


		skillsFX.PlayClip (soundFX);

		DestroyCard ();
	}
}
