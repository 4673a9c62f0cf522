/*
 * Card power that fires bursts of four projectiles at right angles from the skill start point.
 * TriggerPower resets the counters, sets level-scaled damage and arms Update, which calls Shoot
 * whenever the interval passes; after totalProjectiles bursts the object is deactivated and the
 * card destroyed.
 */
using UnityEngine;

public class CrossShot : CardTemplate {

	public Projectile projectilPrefab;
	private Transform posicionDisparo;

	public AudioClip audioFX;

	public int damage;
	public int damagePerLevel;
	public int totalProjectiles = 5;
	public float projectilSpeed = 2f;
	public float msBetweeenShoots = 100;

	private float nextShotTime;
	private int projectilesLanzados;
	private Quaternion rotacion;
	private bool activado;

	private SkillsFX skillFX;
	private int totalDamage;

	void Awake () {

		skillFX = FindObjectOfType<SkillsFX> ();

		posicionDisparo = GameObject.FindGameObjectWithTag ("SkillStartPoint").transform;

	}

	void Start(){

		nextShotTime = Time.timeSinceLevelLoad + (msBetweeenShoots/1000);

	}

	void Update () {
		if (activado && Time.timeSinceLevelLoad > nextShotTime) {
			Shoot ();
		}
	}

	public void Shoot () {

		for (int i = 0; i < 4; i++) {
		
			Projectile projectil = Instantiate (projectilPrefab, posicionDisparo.position, rotacion);
			projectil.setVelocity (projectilSpeed);
			projectil.setDamage (totalDamage);
			// Four 90-degree turns bring rotacion back to where the burst began, so every burst
			// points the same way.
			rotacion *= Quaternion.Euler (Vector3.up * 90);
			nextShotTime = Time.timeSinceLevelLoad + (msBetweeenShoots/1000);

		}


		skillFX.PlayClip (audioFX);

		// This counts bursts, not projectiles: the default of 5 bursts fires 20 projectiles.
		projectilesLanzados++;

		if (projectilesLanzados >= totalProjectiles) {
			activado = false;

			gameObject.SetActive (false);

			DestroyCard ();
		}
	}

	public override void TriggerPower (){
		base.TriggerPower ();

		totalDamage = damage + (damagePerLevel * currentLevel);
		activado = true;
		projectilesLanzados = 0;
		rotacion = Quaternion.identity;
		nextShotTime = Time.timeSinceLevelLoad;

		DesactivateCard ();

	}

}
