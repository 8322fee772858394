using UnityEngine;

/// <summary>
/// Applies anaesthetic when this trigger meets the current mission's AnaesteticTarget. That only
/// works if the target sits close to the mission object, anaesthetic is still needed, and the mask
/// is on. Otherwise it shows a warning that the mask is needed.
/// </summary>
public class SyringeInjection : MonoBehaviour {

	public gMission gmis;
	public MissionController mc;
	public GameObject target;
	public GameObject AnaesteticText  ;
	public GameObject NeedWearMaskText ;

	void Start () {
		gmis = mc.mission[PlayerPrefs.GetInt("levelCurrent",1)-1].GetComponent<gMission>();
		// The target is fixed at start from the mission chosen by levelCurrent.
		target = gmis.AnaesteticTarget;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == target) {
			if (!gmis.Anaesteted && gmis.AnaesteticRequired) {
				// A squared distance under 0.1 means the centres are less than about 0.316 units
				// apart.
				if ((other.transform.position - gmis.transform.position).sqrMagnitude < 0.1f) {
					if (gmis.MaskIsOn) {
						AnaesteticText.SetActive(true);
						AnaesteticText.transform.position = other.transform.position;
						// The gMission reads this flag to allow a win.
						gmis.Anaesteted = true;
					} else {
						NeedWearMaskText.SetActive(true);
						NeedWearMaskText.transform.position = other.transform.position;
					}
				}
			}
			// This runs apart from the anaesthetic checks, so any mask-on contact with the target
			// disables the component.
			if (gmis.MaskIsOn) {
				GetComponent<SyringeInjection>().enabled = false;
			}
		}
	}

	void Update () {
	
	}
}
