/*
 * Card power that spawns the orbit prefab as a child of the player and sets damagePerLevel on
 * every Orbit beneath it to perLevel times the card level, then destroys the card.
 */
using UnityEngine;

public class OrbitSpawner : CardTemplate {

	public GameObject orbitPrefab;

	public int perLevel;

	private Transform spawnTransform;
	private SkillsFX fx; 

	private void Awake(){

		fx = FindObjectOfType<SkillsFX> ();
		spawnTransform = GameObject.FindGameObjectWithTag ("Player").transform;

	}

	public override void TriggerPower(){
		base.TriggerPower ();

		fx.PlayOrbitSapwner ();

		GameObject orbitDesactivated = Instantiate (orbitPrefab,orbitPrefab.transform.position, spawnTransform.rotation);

		// Passing false keeps the prefab's position as an offset from the player.
		orbitDesactivated.transform.SetParent (spawnTransform,false);

		Orbit[] orbitas = orbitDesactivated.transform.GetComponentsInChildren<Orbit>();

		foreach (var orbit in orbitas) {
			orbit.damagePerLevel = perLevel * currentLevel;
		}


		DestroyCard ();

	}
}
