/*
 * Card power that places the prefab at ground level under the skill start point, sets perLevel on
 * its ColliderScale to perLevel times the card level, plays a clip and destroys the card.
 */
using UnityEngine;

public class Novas : CardTemplate {

	public GameObject minePrefab;
	public int damage;
	public float perLevel;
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

		ColliderScale novaCollider = newCollider.GetComponent<ColliderScale> ();

		if (novaCollider != null) {
			// The component receives the already scaled value: perLevel 0.5 at level 3 gives 1.5.
			novaCollider.perLevel = perLevel * currentLevel;
		}


		skillsFX.PlayClip (soundFX);

		DestroyCard ();
	}
}
