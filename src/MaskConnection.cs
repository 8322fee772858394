/*
 * Connects a mask object to this trigger zone for the current level's gMission. It reads
 * MaskRequired at start. If no mask is needed, it snaps the mask in place at once. Otherwise it
 * follows trigger enter and exit to set gMission.MaskIsOn each frame, which other scripts check.
 * It also pulses this renderer green while the mask is on and red while it is off.
 */
using UnityEngine;

public class MaskConnection : MonoBehaviour {

	public GameObject mask;
	public gMission gm;
	public MissionController mc;
	public Renderer mr;
	public GameObject Head;
	private bool MaskRequired;
	private bool MaskIsOn;

	void Start () {
		// levelCurrent is 1-based and defaults to 1, so level 1 reads mission[0].
		gm = mc.mission[PlayerPrefs.GetInt("levelCurrent",1)-1].GetComponent<gMission>();
		if (gm.MaskRequired) {
			MaskRequired = true;
		} else {
			// A kinematic mask stays where it is put and is not moved by physics.
			mask.GetComponent<Rigidbody>().isKinematic = true;
			mask.transform.position = transform.position;
			// The mask has no trigger logic here, so MaskIsOn stays false in this case.
			Head.GetComponent<HeadBehaviour>().CloseYourEyes = true;
		}
		mr.material.color = Color.white;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == mask) {
			MaskIsOn = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject == mask) {
			MaskIsOn = false;
		}
	}
	
	void Update () {
		if (MaskRequired) {
			if (MaskIsOn) {
				gm.MaskIsOn = true;
				// Odd seconds fade from white to green and even seconds fade back. For example, at
				// Time.time 3.25 the colour is 25% from white toward green.
				if (Time.time % 2 >= 1.0f) {
					mr.material.color =Color.Lerp(Color.white, Color.green, Time.time%1);
				} else {
					mr.material.color =Color.Lerp(Color.green, Color.white, Time.time%1);
				}
				// While on, the mask is pinned to this zone each frame, and the head's eyes are
				// closed.
				mask.GetComponent<Rigidbody>().isKinematic = true;
				mask.transform.position = transform.position;
				Head.GetComponent<HeadBehaviour>().CloseYourEyes = true;
			} else {
				gm.MaskIsOn = false;
				if (Time.time % 2 >= 1.0f) {
					mr.material.color =Color.Lerp(Color.white, Color.red, Time.time%1);
				} else {
					mr.material.color =Color.Lerp(Color.red, Color.white, Time.time%1);
				}
			}
		}
	}
}
