/*
 * Card power that makes the player immune for a level-scaled time. TriggerPower spawns the effect
 * as a child of the player, plays the optional clip and sets the end time; Update then removes the
 * effect, clears immunity and destroys the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inmune : CardTemplate {

	public GameObject inmuneFX;

	public float msImmuneActive = 2000;
	public float msImmuneActivePerLevel;

	public AudioClip soundFX;

	private float nextTimeDesactivate;
	private Transform spawnTransform;

	private bool activado;

	private LivingEntity playerEntity;

	private GameObject fxToDestroy; 

	private SkillsFX skillFX;

	public void Awake () {

		skillFX = FindObjectOfType<SkillsFX> ();

		var player = GameObject.FindGameObjectWithTag ("Player");
		spawnTransform = player.transform;

		playerEntity = player.GetComponent<LivingEntity>();
	}

	void Update () {

		if (activado && Time.timeSinceLevelLoad > nextTimeDesactivate) {
			Destroy (fxToDestroy);

			playerEntity.SetInmune (false);

			activado = false;
			DestroyCard ();

		}
	}

	public override void TriggerPower (){
		
		base.TriggerPower ();

		fxToDestroy = Instantiate (inmuneFX, inmuneFX.transform.position, inmuneFX.transform.rotation);
		// Passing false keeps the prefab's position as a local offset from the player rather than
		// a world position.
		fxToDestroy.transform.SetParent (spawnTransform, false);

		if (soundFX != null) {
			skillFX.PlayClip (soundFX);
		}

		activado = true;
		playerEntity.SetInmune (true);	
		nextTimeDesactivate = Time.timeSinceLevelLoad + (msImmuneActive + msImmuneActivePerLevel * currentLevel)/1000f;

		DesactivateCard ();

	}

}
