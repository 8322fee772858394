using UnityEngine;

public class Worldmap : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Turns 3 degrees per second about the local up axis, at any frame rate.
		transform.Rotate(Vector3.up * 3f * Time.deltaTime);
	}
}
