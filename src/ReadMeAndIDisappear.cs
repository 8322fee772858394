using UnityEngine;

/// <summary>
/// Deactivates this object after 3 seconds and moves it 100 units down.
/// </summary>
public class ReadMeAndIDisappear : MonoBehaviour {

	void Start () {
		Invoke ("Disable", 3.0f);
	}

	public void Disable() {
		gameObject.SetActive(false);
		transform.Translate (Vector3.down*100);
	}

	void Update () {
	
	}
}
