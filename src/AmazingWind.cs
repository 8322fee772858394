/*
 * Each physics step, pushes every rigidbody found at start backward along Z, with a sideways
 * spread.
 */
using UnityEngine;

public class AmazingWind : MonoBehaviour {
	public Rigidbody[] windable;

	// Use this for initialization
	void Start () {
		windable = FindObjectsOfType<Rigidbody>();
	}

	void FixedUpdate () {
		for(int i = 0; i < windable.Length; i++) {
			// i%3-1 cycles through -1, 0, 1, so bodies are pushed left, straight or right in turn.
			windable[i].AddForce(-Vector3.forward * 3f + Vector3.right * 2f * (i%3-1), ForceMode.Force); 
		}
	}
}
