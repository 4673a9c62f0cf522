/*
 * Camera follower that moves along its level forward axis to hold distance_max from the player and
 * eases toward the player's height plus height.
 */
using UnityEngine;

public class CameraMoveTest : MonoBehaviour {

	public float distance_max = 1f;
	public Transform player;

	public float height;

	private float timer;

	// Update is called once per frame
	void Update () {

		Vector3 forward = transform.forward;
		forward.y = 0.0f;

		float currentDistance = Vector3.Distance (transform.position, player.position);

		transform.position = transform.position + (forward) * (currentDistance - distance_max) * 3 * timer;

		transform.position = new Vector3 (transform.position.x, transform.position.y + ((player.position.y + height - transform.position.y) * timer *2), transform.position.z);


		// timer sums FixedUpdate steps since the last frame, so each move scales with elapsed
		// physics time.
		ResetTimer ();

	}

	void ResetTimer(){
		timer = 0f;
	}

	void FixedUpdate(){
		timer += Time.fixedDeltaTime;
	}

}
