/*
 * Card power that plays its clip, then for every non-null enemy spawns the effect at that enemy
 * and deals damage plus damagePerLevel times the level, before destroying the card.
 */
using UnityEngine;

public class LightingCloud : CardTemplate {

	public GameObject fxPrefab;
	public AudioClip clip;

	public int damage;
	public int damagePerLevel;

	private EnemyController enemyController;
	private SkillsFX skillFX;

	private void Awake(){
		skillFX = FindObjectOfType<SkillsFX> ();

		enemyController = FindObjectOfType<EnemyController> ();
	}

	public override void TriggerPower(){
		
		base.TriggerPower ();

		skillFX.PlayClip (clip);

		GameObject[] todosLosEnemigos = enemyController.GetAllEnemies ();

		foreach (GameObject enemigo in todosLosEnemigos) {

			if (enemigo != null) {

				// There is no range check, so every enemy is hit wherever it stands.
				Instantiate (fxPrefab, enemigo.transform.position, fxPrefab.transform.rotation);
				enemigo.GetComponent<LivingEntity> ().OnTakeDamage (damage + damagePerLevel * currentLevel);

			}

		}

		DestroyCard ();

	}
}
