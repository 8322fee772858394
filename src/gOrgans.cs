using UnityEngine;

/// <summary>
/// Keeps an organ kinematic until an "inst" tagged body hits it faster than maxForce. Then it frees
/// the organ and passes bloodDelta to the GameManager.
/// </summary>
public class gOrgans : MonoBehaviour {

	public float maxForce;
	public int bloodDelta;
	public Rigidbody rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision coll) {
		// The kinematic check makes the release and the blood change happen once per organ.
		if (rb.isKinematic && (coll.gameObject.tag == "inst")) {
			// The speed is the instrument's own rigidbody velocity, not the relative velocity of
			// the contact.
			float speed = coll.collider.attachedRigidbody.velocity.magnitude;
			if (speed > maxForce) {
				rb.isKinematic = false;
				GameObject.Find ("GameManager").GetComponent<GameManager> ().ChangeBloodLevelDelta (bloodDelta);
			}
		}
	}
}
