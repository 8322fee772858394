/*
 * Runs one level: a per-second loop drains blood and advances a clock while play is on, and ending
 * the level by Win or Lose shows a panel and freezes time. Win turns the remaining blood into a
 * star count, and CloseLvl saves it with the best time in PlayerPrefs under keys built from
 * "levelCurrent". Pause, restart, menu and next-level calls reset or zero Time.timeScale before
 * switching state or scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class GameManager : MonoBehaviour {
	
	public bool gameIsFinish;
	
	public int gameResult;
	public int gameTime;

	public float bloodLevel;
	public float bloodLevelDelta;	
	public Text gameTimeText;
	public Text bloodLevelText;
	public Text bloodLevelDeltaText;
	float bloodT;
	float timeT;
	
	public bool gameIsPlay;
	public int StartBloodLevel;
	
	public GameObject panelWin;
	public GameObject panelLose;
	public GameObject panelPause;
	public GameObject panelGame;
	public Sprite[] stars;
	public Image starPanel;
	Grayscale graycomp;

	MissionController mc;

	bool GravityControl;
	float GravityTimer;
	bool StrongGravity;

	public Camera cam;

	public GameObject GravityText;

	public Text RecordText;

	void Awake () {
		mc = GameObject.Find ("missionController").GetComponent<MissionController>();
	}

	// Use this for initialization
	void Start () {
		StartBloodLevel = 5000;
		bloodLevel = StartBloodLevel;
		bloodLevelText.text = ((int)bloodLevel).ToString() + " ml";
		bloodLevelDelta = 1f;
		bloodLevelDeltaText.text = "-" + bloodLevelDelta.ToString() + " ml/sec";
		bloodT = 1;
		timeT = 1;
		Time.timeScale = 1;
		gameTime = 0;
		gameIsPlay = true;
		// Formats seconds as MM:SS digit by digit, e.g. 125 gives 125/600=0, 125/60%10=2,
		// 125%60/10=0, 125%10=5, so "02:05".
		gameTimeText.text =
			"Time: " + (gameTime / (10 * 60)).ToString() +
			(gameTime / (60) % 10).ToString()+ ":" +
			(gameTime % 60 / 10).ToString() +
			(gameTime % 10).ToString();

		int curLvl = PlayerPrefs.GetInt ("levelCurrent");
		// The record is shown as MM:SS too. A level with no record shows 00:00.
		int record = PlayerPrefs.GetInt ("record"+curLvl);
		RecordText.text = "Record: " + (record / (10 * 60)) + (record / 60 % 10) + ":" + (record % 60 / 10) + (record % 10);
	}

	public void StartGameIsPlay() {
		gameIsPlay = true;
		Time.timeScale = 1;
	}

	public void ZoomIn() {
		// Steps the field of view down by 5 while moving and tilting the camera, e.g. 20 becomes
		// 15, and the next call only pins it at 15.
		if(cam.fieldOfView > 15) {
			cam.transform.position += new Vector3(0,0,-0.2f);
			cam.transform.Rotate(new Vector3(5,0,0));
			cam.fieldOfView += -5;
		}
		else
			cam.fieldOfView = 15;
	}

	public void ZoomOut() {
		// Mirrors ZoomIn, stepping up by 5 to a cap of 35.
		if(cam.fieldOfView < 35) {
			cam.transform.position += new Vector3(0,0,0.2f);
			cam.transform.Rotate(new Vector3(-5,0,0));
			cam.fieldOfView += 5;
		}
		else
			cam.fieldOfView = 35;
	}

	// Update is called once per frame
	void Update () {
		if(gameIsPlay) {
			UpdateBlood();
			UpdateTime();
		}
	}

	void UpdateTime () {
		timeT -= Time.deltaTime;
		// Once Lose or Win sets Time.timeScale to 0, deltaTime is zero and this countdown stops.
		if(timeT < 0) {
			timeT = 1;
			gameTime++;
			gameTimeText.text =
				"Time: " + (gameTime / (10 * 60)).ToString() +
				(gameTime / (60) % 10).ToString()+ ":" +
				(gameTime % 60 / 10).ToString() +
				(gameTime % 10).ToString();
		}
	}

	void UpdateBlood() {
		bloodT -= Time.deltaTime;
		// Each elapsed second removes bloodLevelDelta, so ChangeBloodLevelDelta changes the drain
		// rate.
		if(bloodT < 0) {
			bloodT = 1;
			bloodLevel -= bloodLevelDelta;
			if(!gameIsFinish)
				if(bloodLevel <= 0) {
					gameIsFinish = false;
					Lose();
					// Clamps the level at zero after losing so the display never goes negative.
					bloodLevel = 0;
				}
			bloodLevelText.text = ((int)bloodLevel).ToString() + "ml";
		}
	}

	public void ChangeBloodLevelDelta(int val) {
		bloodLevelDelta += val;
		bloodLevelDeltaText.text = "-" + bloodLevelDelta.ToString() + " ml/sec";
	}

	public void NextLevel() {
		int cl = PlayerPrefs.GetInt("levelCurrent");
		// Levels stop at 10, after which the menu loads instead of gameplay scene 1.
		if(cl < 10) {
			PlayerPrefs.SetInt("levelCurrent", cl + 1);
			Application.LoadLevel(1);
		}
		else
			LoadMenu();
	}

	public void Lose () {
		if(!gameIsFinish) {
			gameIsFinish = true;
			panelLose.SetActive(true);
			panelGame.SetActive(false);
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Counts from 1 down in 0.025 steps every 0.2 seconds, about 40 waits, changing nothing else.
	/// </summary>
	IEnumerator GrayS () {
		float i = 1;
		while(i > 0) {
			yield return new WaitForSeconds(0.2f );
			i = i - 0.025f;
		}
	}

	public void CloseLvl(int star) {
		int curL = PlayerPrefs.GetInt ("levelCurrent");
		Debug.Log ("Close level " + PlayerPrefs.GetInt ("lvlStar"+curL.ToString()) + " and stars are " + star);
		// Stars are saved only when they beat the stored count for this level.
		if(PlayerPrefs.GetInt ("lvlStar"+curL.ToString()) < star) {
			PlayerPrefs.SetInt ("lvlStar"+curL.ToString(), star);
			// An absent key reads as 0, so this writes the next level's star key with 0 and makes
			// it exist.
			if(PlayerPrefs.GetInt ("lvlStar"+(curL + 1).ToString()) < 1)
				PlayerPrefs.SetInt ("lvlStar"+(curL + 1).ToString(), 0);
		}
		// Missing records default to 100000, so the first finish always sets one.
		if(gameTime < PlayerPrefs.GetInt ("lvlTimeRecord"+curL.ToString(), 100000))
			PlayerPrefs.SetInt ("lvlTimeRecord"+curL.ToString(), gameTime);
		if(gameTime < PlayerPrefs.GetInt ("record"+curL.ToString(), 100000))
			PlayerPrefs.SetInt("record"+curL.ToString(), gameTime);
	}


	public void Win() {
		if(!gameIsFinish) {
			// With 5000 starting blood: above 4000 gives 3 stars, above 2000 gives 2, above 0
			// gives 1, e.g. 3500 gives 2.
			if(bloodLevel > StartBloodLevel * 0.8f) {
				CloseLvl(3);
				starPanel.sprite = stars[2];
			}
			else if(bloodLevel > StartBloodLevel * 0.4f) {
				CloseLvl(2);
				starPanel.sprite = stars[1];
			}
			else if(bloodLevel > 0) {
				CloseLvl(1);
				starPanel.sprite = stars[0];
			}
			else
				CloseLvl(0);

			gameIsFinish = true;
			panelWin.SetActive(true);
			panelGame.SetActive(false);
			Time.timeScale = 0;
			Debug.Log("win!");
		}
	}

	public void SetPause(bool on) {
		// Pausing also zeroes the time scale, and unpausing restores 1.
		gameIsPlay = !on;
		Debug.Log ("pause change");
		if(on)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}

	public void Restart() {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LoadMenu() {
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
}
