/*
 * Card power that plays the bomb sound, spawns an explosion effect at the skill start point and
 * damages every non-null enemy within explosionDistance of that point, then destroys the card.
 */
using UnityEngine;

public class Bomb : CardTemplate {

	public GameObject explosionEffectPrefab;

	public int damage;
	public int damagePerLevel;
	private int totalDamage;

	public float explosionDistance = 15.5f;

	private Transform spawnTransform;
	private SkillsFX bombSoundFX;
	private EnemyController enemyController;

	private void Awake(){
		bombSoundFX = FindObjectOfType<SkillsFX> ();
		enemyController = FindObjectOfType<EnemyController> ();

		spawnTransform = GameObject.FindGameObjectWithTag ("SkillStartPoint").transform;
	}

	public override void TriggerPower(){
		
		base.TriggerPower ();

		// Damage grows linearly with level: damage 10 and damagePerLevel 5 at level 3 give 10 + 15
		// = 25.
		totalDamage = damage + (damagePerLevel * currentLevel);


		bombSoundFX.PlayBombFX ();

		if (PerkController.PERK_I_LIKE_BOMBS_ACTIVE) {
			explosionDistance = explosionDistance * 1.25f;
		}

		Instantiate (explosionEffectPrefab, spawnTransform.position, explosionEffectPrefab.transform.rotation);

		GameObject[] todosLosEnemigos = enemyController.GetAllEnemies ();

		foreach (GameObject enemigo in todosLosEnemigos) {

			if (enemigo != null) {

				// Vector3.Distance is measured in 3D, so height differences count toward the
				// radius too.
				float distance = Vector3.Distance (spawnTransform.position, enemigo.transform.position);

				if (distance <= explosionDistance) {
					enemigo.GetComponent<LivingEntity> ().OnTakeDamage (totalDamage);
				}

			}

		}

		DestroyCard ();
	
	}

}
