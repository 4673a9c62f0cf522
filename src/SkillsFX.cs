/*
 * Shared one-shot player for skill sounds: each Play method passes a stored clip to PlayClip,
 * which plays it on this object's AudioSource without stopping sounds that are already playing.
 */
using UnityEngine;

public class SkillsFX : MonoBehaviour {

	// Skill Clips
	public AudioClip bombFX;
	public AudioClip holdFX;
	public AudioClip mineStartFX;
	public AudioClip orbitSpawnerFX;
	public AudioClip sprintFX;

	// Componentes
	private AudioSource audioSources;

	private void Awake(){
		audioSources = GetComponent<AudioSource> ();
	}

	public void PlayClip(AudioClip clip){
		audioSources.PlayOneShot (clip);
	}

	public void PlaySprintFX(){
		PlayClip (sprintFX);
	}

	public void PlayBombFX(){
		PlayClip (bombFX);
	}

	public void PlayHoldFX (){
		PlayClip (holdFX);
	}

	public void PlayMineStartFX(){
		PlayClip (mineStartFX);
	}

	/// <summary>
	/// Mine explosions reuse the bomb clip.
	/// </summary>
	public void PlayMineExplosionFX (){
		PlayClip (bombFX);
	}

	public void PlayOrbitSapwner (){
		PlayClip (orbitSpawnerFX);

	}
}
