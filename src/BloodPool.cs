/*
 * Card power that, once triggered, spawns a blood effect just above the ground under the skill
 * start point at each interval until its level-scaled active time runs out, then destroys the
 * card. TriggerPower arms the timers and Update does the drops.
 */
using UnityEngine;

public class BloodPool : CardTemplate {

	public GameObject bloodEffectPrefab;
	public float msExtraActivePerLevel;

	public float msCardActive = 2000;
	public float msBetweenDrops = 400;
	private bool activado;

	private AudioSource audioFX;

	private float nextTimeDrop;
	private float nextTimeDesactivate;
	private Transform spawnTransform;

	void Start () {
		audioFX = GetComponent<AudioSource> ();

		spawnTransform = GameObject.FindGameObjectWithTag ("SkillStartPoint").transform;
	}

	void Update () {

		if (activado && Time.timeSinceLevelLoad > nextTimeDrop) {
			Vector3 spawnPosition = new Vector3 (spawnTransform.position.x, 0.01f, spawnTransform.position.z);
			Instantiate (bloodEffectPrefab, spawnPosition, bloodEffectPrefab.transform.rotation);

			nextTimeDrop = Time.timeSinceLevelLoad + msBetweenDrops/1000f;

			// The end check sits inside the drop branch, so the card ends on the first drop that
			// falls due after the end time.
			if (Time.timeSinceLevelLoad > nextTimeDesactivate) {
				activado = false;
				DestroyCard ();
			}
		}
	}

	public override void TriggerPower ()
	{
		base.TriggerPower ();
		activado = true;
		nextTimeDrop = Time.timeSinceLevelLoad + msBetweenDrops/1000f;
		nextTimeDesactivate = Time.timeSinceLevelLoad + (msCardActive + msExtraActivePerLevel * currentLevel)/1000f;	

		DesactivateCard ();

		audioFX.Play ();

	}
}
