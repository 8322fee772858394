/*
 * Lets the player click two buttons away with a raycast, but only while the level's mask is on.
 * Once both are gone, it releases the napkin into physics and disables itself.
 */
using UnityEngine;

public class NapkinAndButtons : MonoBehaviour {

	public GameObject Napkin;
	public GameObject Button1;
	public GameObject Button2;
	public Camera mainCamera;
	public GameManager gm;
	public MissionController mc;
	public gMission gMis;
	public GameObject HeShouldWearMask_Text;
	private int RemovedButtons;



	void Start () {
		gMis = mc.mission[PlayerPrefs.GetInt("levelCurrent",1)-1].GetComponent<gMission>();
	}
	
	void Update () {
		if (gm.gameIsPlay) {
			if (Input.GetMouseButtonDown (0)) {
				RaycastHit hit;

				// Casts up to 100 units. The mask ~4 clears bit 2, so colliders on layer 2 are
				// skipped.
				if (Physics.Raycast (mainCamera.ScreenPointToRay (Input.mousePosition).origin, mainCamera.ScreenPointToRay (Input.mousePosition).direction, out hit, 100, ~4)) {
					if (hit.collider.gameObject == Button1) {
						if (gMis.MaskIsOn) {
							Destroy(Button1);
							RemovedButtons++;
						} else {
							// Without the mask, clicks only show the warning text and remove
							// nothing.
							HeShouldWearMask_Text.SetActive(true);

						}
					}
					if (hit.collider.gameObject == Button2) {
						if (gMis.MaskIsOn) {
							Destroy(Button2);
							RemovedButtons++;
						} else {
							HeShouldWearMask_Text.SetActive(true);
							
						}
					}


				}
				if (RemovedButtons == 2) {
					Napkin.GetComponent<Rigidbody>().isKinematic = false;
					Napkin.GetComponent<Collider>().enabled = true;
					// Setting 3 makes sure this release block cannot run again for this count.
					RemovedButtons = 3;
					GetComponent<NapkinAndButtons>().enabled = false;
				}
			}
		}
	}
}
