using UnityEngine;

/// <summary>
/// Keeps this object facing a camera and destroys it 3 seconds after it starts.
/// </summary>
public class TextLookingInCamera : MonoBehaviour {

	public Camera cam;
	public Transform camTrans;
	
	// Use this for initialization
	void Start () {
		if (cam == null) {
			// Falls back to the main camera when none is set.
			cam = Camera.main;
		}
		camTrans = cam.transform;
		Destroy (gameObject, 3.0f);
	}
	
	void Update () {
		transform.LookAt (camTrans.position);
	}
}
