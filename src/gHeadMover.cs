using UnityEngine;

/// <summary>
/// Now and then twists this body around its local y axis with a random torque.
/// </summary>
public class gHeadMover : MonoBehaviour {

	Rigidbody rb;
	void Start () {
		rb = GetComponent<Rigidbody>();
	}

	void Update () {
		// The integer Range excludes its maximum, so this picks 1 to 99 and fires about once in 99
		// frames.
		if (Random.Range(1,100) == 1) {
			rb.AddRelativeTorque(0,Random.Range(-1000,1000),0);
		}
	}
}
