/*
 * Keeps this body kinematic until any object tagged "IntestineRope" becomes non-kinematic. Then it
 * releases its own Rigidbody and turns itself off.
 */
using UnityEngine;

public class IntestineRopeKinematic : MonoBehaviour {

	public GameObject[] IntestineRope;
	public Rigidbody[] IntRopeRB;
	private int i;
	Rigidbody rb;

	void Start () {
		// Tagged objects are gathered once here, so rope parts made later are not watched.
		IntestineRope = GameObject.FindGameObjectsWithTag ("IntestineRope");
		IntRopeRB = new Rigidbody[IntestineRope.Length];
		for (i = 0; i < IntestineRope.Length; i++) {
			IntRopeRB [i] = IntestineRope [i].GetComponent<Rigidbody> ();
		}
		rb = GetComponent<Rigidbody> ();
	}

	void Update () {
		for (i = 0; i < IntestineRope.Length; i++) {
			if (!IntRopeRB [i].isKinematic) {
				rb.isKinematic = false;
				// Disabling stops Update, so the release happens only once.
				GetComponent<IntestineRopeKinematic> ().enabled = false;

			}
		}
	}
}
