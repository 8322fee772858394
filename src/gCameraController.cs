using UnityEngine;

/// <summary>
/// Scrolls the camera along world z while the game is playing and the pointer is held near the left
/// or right screen edge. It then clamps z to camBounds each frame. The GameManager is found by name
/// at start.
/// </summary>
public class gCameraController : MonoBehaviour {

	GameManager game;
	public Rect camBounds;


	void Start () {
		game = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void GrayScreen () {
	}
	
	// Update is called once per frame
	void Update () {
		CameraMove ();
		BoundControll ();
	}

	void CameraMove () {
		if (game.gameIsPlay) {
			if (Input.GetMouseButton (0)) {
				// x and y are the pointer offsets from the screen centre, from -0.5 to 0.5.
				float x = Input.mousePosition.x / Screen.width - 0.5f;
				float y = Input.mousePosition.y / Screen.height - 0.5f;
				// The scroll zones are the outer 15% of the width on each side, and only within
				// the middle 40% of the height.
				if (Mathf.Abs (x) > 0.35f && Mathf.Abs (y) < 0.2f) {
					// Speed grows with how far the pointer is past the zone edge. For example, at
					// x = 0.45, dx = -1 × 0.1 × 50 × dt, which is 5 units per second toward
					// negative z; the left edge moves toward positive z.
					float dx = -Mathf.Sign (x) * (Mathf.Abs (x) - 0.35f) * 50 * Time.deltaTime;
					transform.position += new Vector3 (0, 0, dx);
				}
			}
		}
	}

	/// <summary>
	/// camBounds.xMin and xMax are used as limits on z, not on x.
	/// </summary>
	void BoundControll () {
		if (transform.position.z < camBounds.xMin) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, camBounds.xMin);
		}
		if (transform.position.z > camBounds.xMax) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, camBounds.xMax);
		}
	}
}
