/*
 * Builds the level-select menu from PlayerPrefs and starts a chosen level. Start runs four passes
 * over maxLevel levels. It reads or seeds star counts and best times, seeds and shows record
 * times, marks levels open when their star count is not negative, and styles each button. LoadGame
 * then uses the lvlOpen flags. Every per-level array must hold at least maxLevel entries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

 public class MenuManager : MonoBehaviour {

    public GameObject[] btns;
    public Sprite[] stars;
    public int[] lvlStars;
    public bool[] lvlOpen;
    public int maxLevel;
 public GameObject loadingText;
 public Sprite LockedLevel;
 public Text[] LvlBestTime;
 public Text[] LvlRecordTime;
 public int[] DefaultRecords;
 /// <summary>
 /// Seconds, taken from PlayerPrefs key "lvlTimeRecord" plus the level number.
 /// </summary>
 private int BestTime;

 void Start() {
  for (int n = 0; n < maxLevel; n++) {
   if (PlayerPrefs.HasKey("lvlStar" + (n + 1).ToString())) {      
    lvlStars[n] = PlayerPrefs.GetInt("lvlStar" + (n + 1).ToString());
   } else {
    // Unsaved levels default to 0 for level 1, which is open, and -1 for the rest, which is
    // locked; the default is saved back.
    if (n == 0) {
     lvlStars[n] = 0;
    } else {
     lvlStars[n] = -1;
    }
    PlayerPrefs.SetInt("lvlStar" + (n + 1).ToString(), lvlStars[n]);  
   }
   if (PlayerPrefs.HasKey("lvlTimeRecord" + (n + 1).ToString())) {
    BestTime = PlayerPrefs.GetInt("lvlTimeRecord" + (n + 1).ToString());
    if ((BestTime % 60) > 9) {
     // For example, 125 seconds shows "Best: 2:05", and 130 seconds shows "Best: 2:10".
     LvlBestTime[n].text = "Best: " + BestTime / 60 + ":" + BestTime % 60;
    } else {
     LvlBestTime[n].text = "Best: " + BestTime / 60 + ":0" + BestTime % 60;
    }
   } else {
    LvlBestTime[n].text = string.Empty;
   }
  }
  for (int n = 0; n < maxLevel; n++) {
   if (!PlayerPrefs.HasKey("record" + (n + 1))) {
    // The designer default is stored only the first time, so a saved record is kept.
    PlayerPrefs.SetInt("record" + (n + 1), DefaultRecords[n]);
   }
   int record = PlayerPrefs.GetInt("record" + (n + 1).ToString(), DefaultRecords[n]);
   // Shows MM:SS, so 75 shows "01:15".
   if ((record % 60) <= 9) {
    LvlRecordTime[n].text = "Record: " + "0" + record / 60 + ":0" + record % 60;
   } else {
    LvlRecordTime[n].text = "Record: " + "0" + record / 60 + ":" + record % 60;
   }
   Debug.Log(PlayerPrefs.GetInt("record" + (n + 1).ToString()));
  }

  for (int n = 0; n < maxLevel; n++) {
   if (lvlStars[n] >= 0) {
    lvlOpen[n] = true;
   } else {
    // Locked levels hide the record text that the pass above set.
    LvlRecordTime[n].text = string.Empty;
    lvlOpen[n] = false;
   }
  }
  for (int n = 0; n < maxLevel; n++) {
   if (lvlStars[n] >= 0) {
    // The star count is used as an index into stars, so it must stay within that array.
    btns[n].transform.FindChild("Image").GetComponent<Image>().sprite = stars[lvlStars[n]];
   } else {
    // Locked buttons get greyed text, a darkened star image and the LockedLevel sprite.
    btns[n].transform.FindChild("Text").GetComponent<Text>().color = new Color(0.75f, 0.75f, 0.75f, 0.5f);
    btns[n].transform.FindChild("Image").GetComponent<Image>().sprite = stars[0];
    btns[n].transform.FindChild("Image").GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f);
    btns[n].GetComponent < Image > ().sprite = LockedLevel;
   }
  }
 }
 /// <summary>
 /// lvlId is 1-based. Locked levels are ignored; open ones save levelCurrent, which mission scripts
 /// read, and load scene 1.
 /// </summary>
 public void LoadGame(int lvlId) {
  if (lvlOpen[lvlId - 1]) {
   PlayerPrefs.SetInt("levelCurrent", lvlId);
   StartCoroutine("lvlLoad");
   loadingText.SetActive(true);
   Application.LoadLevel(1);
  }
 }
 IEnumerator lvlLoad() {
  yield return new WaitForSeconds(0.2f);
  Application.LoadLevel(1);
 }
}
