using UnityEngine;

/// <summary>
/// Shows a text label and a bobbing arrow at a spot. It hides itself once the watched body moves
/// faster than 1.
/// </summary>
public class Pointer : MonoBehaviour {

	float phase;
	public TextMesh text;
	Rigidbody _rb;
	Vector3 pv;
	public GameObject arrow;
	float speed = 4.0f;

	/// <summary>
	/// Must run before Update is active, because Update reads _rb.
	/// </summary>
	public void StartAnim(string txt, Rigidbody rb, Vector3 pos) {
		text.text = txt;
		_rb = rb;
		pv = pos;
		transform.position = pos;
	}

	void Update () {
		phase += speed * Time.deltaTime;
		// The arrow bobs 1 unit above the spot, plus or minus 0.1. At a speed of 4 a cycle takes
		// about 1.57 seconds.
		arrow.transform.position = new Vector3 (pv.x, 1.0f + pv.y + Mathf.Sin (phase)*0.1f, pv.z);
		if (_rb.velocity.magnitude > 1) {
			gameObject.SetActive(false);
		}
	}
}
