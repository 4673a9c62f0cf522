/*
 * Card power that on trigger hides its image, schedules the fireRing object for destruction after
 * 3 seconds and destroys its own object at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireRing : CardTemplate {

	public GameObject fireRing;

	public override void TriggerPower(){
		GetComponent<Image> ().enabled = false;

		Destroy (fireRing, 3f);
		Destroy (gameObject);
	}

	IEnumerator EncenderFireRing (){

		if (!fireRing.activeInHierarchy) {
			yield return new WaitForSeconds (1);
		} else {
			gameObject.SetActive (false);

			fireRing.SetActive (false);


		}

	}
}
