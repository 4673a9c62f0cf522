/*
 * Plays UI sounds as one-shots on this object's AudioSource. Most methods play a stored clip at
 * once. The two transition methods start coroutines instead: the close sound plays a fixed 0.45
 * seconds later and the open sound after a delay the caller gives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiFX : MonoBehaviour {

	// UI Clips
	public AudioClip normalClick;
	public AudioClip heavyClick;
	public AudioClip purchaseClip;
	public AudioClip fireworksClip;
	public AudioClip cheers;
	public AudioClip closeTransition;
	public AudioClip openTransition;

	// Componentes
	private AudioSource audioSources;

	private void Awake(){
		audioSources = GetComponent<AudioSource> ();
	}


	public void PlayClip(AudioClip clip){
		audioSources.PlayOneShot (clip);
	}

	public void PlayNormalClick(){
		PlayClip (normalClick);
	}

	public void PlayHeavyClick(){
		PlayClip (heavyClick);
	}

	/// <summary>
	/// Plays the same clip as PlayHeavyClick.
	/// </summary>
	public void PlayOnlyHeavyClick(){
		PlayClip (heavyClick);
	}

	public void PlayPurchaseClip(){
		PlayClip (purchaseClip);
	} 

	public void PlayFireworkClip(){
		PlayClip (fireworksClip);
	}

	public void PlayCheerClip(){
		PlayClip (cheers);

	}

	public void PlayTransitionCloseSound (){

		StartCoroutine (TransitionSound());

	}

	public void PlayOpenTransition(float delay){

		StartCoroutine (OpenmTransitionSound(delay));

	}

	IEnumerator OpenmTransitionSound(float delay){
		yield return new WaitForSeconds (delay);
		audioSources.PlayOneShot (openTransition);

	}

	IEnumerator TransitionSound (){

		// The coroutine runs on this component, so if its object is deactivated or destroyed
		// within the 0.45 seconds, the sound never plays.
		yield return new WaitForSeconds (0.45f);
		audioSources.PlayOneShot (closeTransition);
	}

}
