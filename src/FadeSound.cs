using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeSound : MonoBehaviour {

	// Creating an enum to be able to set the type of Fade
	public enum Fade { In, Out};
	// Setting the fade type
	public Fade fadeType;
	/// <summary>
	/// Waited by the fade in Start and by the fade-out in PonerClipConFadeOutFadeIn.
	/// </summary>
	public float startDelay;
	// These are the fading variables
	public float fadeTime = 4.0f;

	// This is the AudioSource that I will use.
	private AudioSource audioSource;
	// Use this for initialization
	void Start () {
		// Getting the Audio Source component
		audioSource = GetComponent<AudioSource> ();
		// Starting the Co Routine
		StartCoroutine (FadeAudio (fadeTime, fadeType, startDelay));

	}

	public void PonerClipConFadeOutFadeIn(AudioClip clip){


	

		// All three coroutines start together, so each delay counts from this call, not from the
		// end of the previous step: the fade-in starts with the new clip, after the fade-out.
		StartCoroutine (FadeAudio (2.75f, Fade.Out, startDelay));
		StartCoroutine (PonerClip (clip, 3.0f));
		StartCoroutine (FadeAudio (3f, Fade.In,3f));

	}

	IEnumerator PonerClip(AudioClip clip,float timer){
		yield return new WaitForSeconds (timer);

		audioSource.clip = clip;
		audioSource.Play ();

	}

	// This is the method that fades our sound
	// Accepts three parameters
	// timer - the duration of the fade
	// fadeType - the type of fade we want (Fade.In or Fade.Out)
	// delay - the seconds to wait before the fade starts
	IEnumerator FadeAudio(float timer, Fade fadeType, float delay) {

		// Pauses the method for the desired ammount of seconds.
		yield return new WaitForSeconds (delay);

		// Setting the start and end values
		float start = fadeType == Fade.In ? 0f : 1.0f;
		// Fade.In goes 0 to 1 and Fade.Out goes 1 to 0, ignoring the volume the source had before.
		float end = fadeType == Fade.In ? 1.0f : 0.0f;


		// Using an incrementing i counter variable to increment the volume of sound
		float i = 0f;

		// Initial step of the increase
		float step = 1.0f/timer;

		// While i is less than 1, increase the sound by StepVolume * Time.deltaTime
		while (i <= 1.0f) {

			// Incrementing i
			i += step * Time.deltaTime;
			// Lerping the volume variable
			audioSource.volume = Mathf.Lerp (start, end, i);
			// Pauses the loop for the next frame
			yield return new WaitForSeconds (step * Time.deltaTime);

		}
	}
}
