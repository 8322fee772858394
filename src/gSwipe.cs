using UnityEngine;

/// <summary>
/// Rotates by speed degrees each frame, so the turn rate follows the frame rate.
/// </summary>
public class gSwipe : MonoBehaviour {

	public Transform rotator;
	public float speed;
	// Update is called once per frame
	void Update () {
		rotator.Rotate(0,0,speed);
	}
}
