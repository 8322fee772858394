/*
 * Activates the mission and info objects that match levelCurrent. StartPointer42 brings in the
 * fifth mission's objects and the pointer.
 */
using UnityEngine;

public class MissionController : MonoBehaviour {

	public int curMission;
	public GameObject[] missionInfo;
	public GameObject[] org1;
	public GameObject[] org2;
	public GameObject[] mission;
	public string[] missionString;
	public Pointer pp;

	void Start () {
		curMission = PlayerPrefs.GetInt ("levelCurrent", 1);
		// levelCurrent is 1-based, so level 1 turns on mission[0].
		mission [curMission-1].SetActive (true);
		missionInfo [curMission-1].SetActive (true);
	}

	public void StartPointer42() {
		pp.gameObject.SetActive (true);
		mission [4].SetActive (true);
		missionInfo [4].SetActive (true);
		// These tags are what gMission's trigger checks match on.
		org1 [4].tag = "org1";
		org2 [4].tag = "org2";
		// The pointer hovers over org2[4] until that body moves faster than 1.
		pp.StartAnim (missionString[4],org2[4].GetComponent<Rigidbody>(),org2[4].transform.position);
	}

}
