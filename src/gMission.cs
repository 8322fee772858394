/*
 * Holds one level's win and lose rules. OnTriggerStay marks which org1 and org2 objects are inside
 * this trigger. Each FixedUpdate pulses colours, reads those marks, then clears them for the next
 * physics step. It also checks the mask and anaesthetic flags that MaskConnection and
 * SyringeInjection set. Win is called after more than 3 seconds with the conditions held, and Lose
 * when the optional countdown runs out.
 */
using UnityEngine;

public class gMission : MonoBehaviour {
	public int time;
	MissionController mc;
	public float WinTimer = 0;
	public GameObject[] org1;
	public GameObject[] org2;
	/// <summary>
	/// Indexed like org1 and org2; they must be at least as long, and so must the colour arrays.
	/// </summary>
	public bool[] RemovedOrgans;
	public bool[] PlacedOrgans;
	public bool OldStillThere = false;
	public bool NewPlaced = false;
	int i;
	public Color[] org1Colors;
	public Color[] org2Colors;
	public GameObject[] DisabledObjects;
	public bool MaskRequired;
	public bool MaskIsOn;
	public bool MaskOk;
	public bool AnaesteticRequired;
	public GameObject AnaesteticTarget;
	public bool Anaesteted;
	public bool AnaesteticOk;
	public bool TimerOfDoomEnabled;
	public float TimeLeft;
	public UnityEngine.UI.Text TimeLeft_Text;
	bool ColliderCheck;

	void Awake () {
		mc = GameObject.Find ("missionController").GetComponent<MissionController> ();
	}

	void Start () {

		// Base colours are saved first, because the pulse below lerps from them each step.
		for (i = 0; i < org1.Length; i++) {
			org1 [i].SetActive (true);
			org1 [i].tag = "org1";
			org1Colors [i] = org1[i].GetComponent<Renderer> ().material.color;
		}
		for (i = 0; i < org2.Length; i++) {
			org2 [i].SetActive (true);
			org2 [i].tag = "org2";
			org2Colors [i] = org2[i].GetComponent<Renderer> ().material.color;
		}

		for (i = 0; i < DisabledObjects.Length; i++) {
			DisabledObjects[i].SetActive(false);
		}

		if (TimerOfDoomEnabled) {
			TimeLeft_Text.gameObject.SetActive(true);
			if ((int)(TimeLeft % 60) > 9) {
				TimeLeft_Text.text = "Time left: " + "0"+(int)(TimeLeft / 60) + ":" + (int)(TimeLeft % 60);
			} else {
				TimeLeft_Text.text = "Time left: " + "0"+(int)(TimeLeft / 60) + ":0" + (int)(TimeLeft % 60);
			}
		}
	}

	void FixedUpdate () {
		// Becomes true only if every org1 object was marked inside the trigger on the last step.
		OldStillThere = true;
		for (i = 0; i < org1.Length; i++) {
			// The anaesthetic target is left out here because it pulses blue and white further
			// down.
			if (org1 [i] != AnaesteticTarget) {
				// Odd seconds fade from the base colour toward black, and even seconds fade back.
				// At Time.time 1.25 the colour is 25% of the way to black.
				if (Time.time % 2 >= 1.0f)
				{
					org1 [i].GetComponent<Renderer> ().material.color =Color.Lerp(org1Colors[i], Color.black, Time.time%1);
				} else {
					org1 [i].GetComponent<Renderer> ().material.color =Color.Lerp(Color.black, org1Colors[i], Time.time%1);
				}
			}
			if (!RemovedOrgans[i]) {
				OldStillThere = false;
			}
		}
		// True only when every org2 object is inside the trigger. With an empty org2 it stays
		// true.
		NewPlaced = true;
		for (i = 0; i < org2.Length; i++) {
			if (Time.time % 2 >= 1.0f)
			{
				org2 [i].GetComponent<Renderer> ().material.color =Color.Lerp(org2Colors[i], Color.green, Time.time%1);
			} else {
				org2 [i].GetComponent<Renderer> ().material.color =Color.Lerp(Color.green, org2Colors[i], Time.time%1);
			}
			if (!PlacedOrgans[i]) {
				NewPlaced = false;
			}
		}
		if (AnaesteticRequired && !Anaesteted) {
			if (Time.time % 2 >= 1.0f)
			{
				AnaesteticTarget.GetComponent<Renderer> ().material.color =Color.Lerp(Color.white, Color.blue, Time.time%1);
			} else {
				AnaesteticTarget.GetComponent<Renderer> ().material.color =Color.Lerp(Color.blue, Color.white, Time.time%1);
			}		
		}
		// Marks are cleared only after a step in which OnTriggerStay ran, and only after they have
		// been read above. Contact is checked again every step.
		if (!ColliderCheck) {
			for (i = 0; i < org1.Length; i++) {
				RemovedOrgans[i] = false;
			}
			for (i = 0; i < org2.Length; i++) {
				PlacedOrgans[i] = false;
			}
			ColliderCheck = true;
		}
		if (!MaskRequired) {
			MaskOk = true;
		} else {
			if (MaskIsOn) {
				MaskOk = true;
			} else MaskOk = false;
		}

		if (!AnaesteticRequired) {
			AnaesteticOk = true;
		} else {
			if (Anaesteted) {
				AnaesteticOk = true;
			} else {
				AnaesteticOk = false;
			}
		}


		// With no org1 objects, this condition is met by default.
		if (org1.Length == 0) {
			OldStillThere = false;
		}
		
		// Win needs at least one org1 object outside the trigger, every org2 object inside it, and
		// the mask and anaesthetic rules met; any failed step resets the timer.
		if (!OldStillThere && NewPlaced && MaskOk && AnaesteticOk) {
			WinTimer += Time.deltaTime;
		} else {
			WinTimer = 0;
		}



		// Once past 3 seconds, Win is called on every step while the conditions hold.
		if (WinTimer > 3) {
			GameObject.Find("GameManager").GetComponent<GameManager>().Win();
		}

		if (TimerOfDoomEnabled) {
			TimeLeft = TimeLeft - Time.deltaTime;
			if (TimeLeft < 0) {
				GameObject.Find("GameManager").GetComponent<GameManager>().Lose ();
				// Clamped to 0 so the display cannot go negative.
				TimeLeft = 0;
			}

			// For example, 75.4 seconds left shows "Time left: 01:15", and 65 shows "01:05".
			if ((int)(TimeLeft % 60) > 9) {
				TimeLeft_Text.text = "Time left: " + "0"+(int)(TimeLeft / 60) + ":" + (int)(TimeLeft % 60);
			} else {
				TimeLeft_Text.text = "Time left: " + "0"+(int)(TimeLeft / 60) + ":0" + (int)(TimeLeft % 60);
			}
		}
	}
	/// <summary>
	/// Any staying collider arms the clear in the next FixedUpdate, even one that is neither org1
	/// nor org2.
	/// </summary>
	void OnTriggerStay (Collider coll) {
		if (coll.gameObject.tag == "org1") {
			for (i = 0; i < org1.Length; i++) {
				if (coll.gameObject == org1[i]) RemovedOrgans[i] = true;
			}
		}

		if (coll.gameObject.tag == "org2") {
			for (i = 0; i < org2.Length; i++) {
				if (coll.gameObject == org2[i]) PlacedOrgans[i] = true;
			}
		}
		ColliderCheck = false;
	}
}
