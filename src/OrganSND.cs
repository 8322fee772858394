using UnityEngine;
using System.Collections;

/// <summary>
/// Plays this object's sound on hard impacts, with at least 0.25 seconds between plays.
/// </summary>
public class OrganSND : MonoBehaviour {


	AudioSource snd;
	public bool canSnd = true;
	void Start () {
		snd = GetComponent<AudioSource> ();
	}

	IEnumerator Play() {
		snd.Play ();
		// canSnd stays false for 0.25 seconds, and collisions in that time are ignored.
		canSnd = false;
		yield return new WaitForSeconds (0.25f);
		canSnd = true;
	}

	void OnCollisionEnter (Collision coll) {
		if (canSnd) {
			// Only impacts with relative speed above 2 make a sound.
			if (coll.relativeVelocity.magnitude > 2) {
				StartCoroutine ("Play");
			}
		}
	}
}
