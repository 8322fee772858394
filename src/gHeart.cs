using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Pulses a UI image heartNum times per minute. A countdown starts a short scale-up coroutine each
/// time it runs out.
/// </summary>
public class gHeart : MonoBehaviour {

	public RectTransform img;
	public int heartNum;
	public float seed;

	void Start () {
		// The first beat waits 100/heartNum seconds; at 60 that is about 1.67 seconds, then one
		// beat per second.
		seed = 1.0f/heartNum*100;
	}

	// Update is called once per frame
	void Update () {
		seed -= Time.deltaTime;
		if (seed < 0) {
			seed = 60f/heartNum;
			StartCoroutine ("Bum");
		}
	}

	IEnumerator Bum () {
		// Grows the scale from 1 toward 1.2 in steps of 0.02, about 10 steps, then snaps it back
		// to 1.
		for (float i = 1.0f; i < 1.2f; i+=0.02f) {
			yield return new WaitForSeconds (0.01f);
			img.localScale = new Vector3(i,i,1);
		}
		img.localScale = new Vector3(1,1,1);
	}
}
