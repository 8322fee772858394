using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a black overlay from opaque to clear over 2 s, then deletes itself.
/// </summary>
public class gFader : MonoBehaviour {

	public Image img;
	private float t = 1;

	// Update is called once per frame
	void Update () {
		t -= Time.deltaTime/2;
		img.color = new Color (0, 0, 0, t);
		if (t < 0) {
			Destroy(gameObject);
		}
	}
}
