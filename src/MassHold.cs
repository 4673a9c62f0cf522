/*
 * Card power that freezes enemies for a level-scaled time. TriggerPower sets dontMove on each
 * current enemy and records the end time; Update then calls UnHold on every enemy listed at that
 * moment and destroys the card.
 */
using UnityEngine;

public class MassHold : CardTemplate {

	public float msHoldActive = 1000;
	public float msHoldActivePerLevel = 1000;

	private bool activado;
	private float nextTimeDesactivate;

	private EnemyController enemyController;

	private SkillsFX skillFX;

	private void Awake(){

		skillFX = FindObjectOfType<SkillsFX> ();
		enemyController = FindObjectOfType<EnemyController> ();


	}

	void Update () {

		if (activado && Time.timeSinceLevelLoad > nextTimeDesactivate) {

			GameObject[] todosLosEnemigos = enemyController.GetAllEnemies ();

			foreach (GameObject enemigo in todosLosEnemigos) {

				if (enemigo != null) {

					enemigo.GetComponent<EnemyIA> ().UnHold ();
				}

			}

			activado = false;
			DestroyCard ();
		}
	}

	public override void TriggerPower() {
	
		base.TriggerPower ();

		activado = true;

		GameObject[] todosLosEnemigos = enemyController.GetAllEnemies ();

		foreach (GameObject enemigo in todosLosEnemigos) {

			if (enemigo != null) {
				enemigo.GetComponent<EnemyIA> ().dontMove = true;
			}

		}


		// With the defaults of 1000 ms each, level 2 holds for (1000 + 2 * 1000) / 1000 = 3
		// seconds.
		nextTimeDesactivate = Time.timeSinceLevelLoad + ((msHoldActive + (currentLevel * msHoldActivePerLevel))/1000f);

		skillFX.PlayHoldFX ();

		DesactivateCard ();

	}
}
