using UnityEngine;

/// <summary>
/// Shows btn1 and btn2 exactly while at least one object in menu is active. SetActive is called
/// only when a state has to change.
/// </summary>
public class ShowHideUrls : MonoBehaviour {

	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;
	private bool visible;

	void Update () {
		// Reset each frame, so the visibility follows the menu's current state.
		visible = false;
		foreach (GameObject btn in menu ) {
			if(btn.activeSelf) visible = true;
		}
		if(visible) {
			if(!btn1.activeSelf) btn1.SetActive(true);
			if(!btn2.activeSelf) btn2.SetActive(true);
		} else {
			if(btn1.activeSelf) btn1.SetActive(false);
			if(btn2.activeSelf) btn2.SetActive(false);
		}
	}
}
