using UnityEngine;

/// <summary>
/// Does the same edge scrolling as gCameraController, but along world x and with a multiplier of
/// 15. Each frame it clamps x to camBounds.
/// </summary>
public class gCameraController_x : MonoBehaviour {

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
				float x = Input.mousePosition.x / Screen.width - 0.5f;
				float y = Input.mousePosition.y / Screen.height - 0.5f;
				if (Mathf.Abs (x) > 0.35f && Mathf.Abs (y) < 0.2f) {
					// For example, at x = 0.45, dx = -1 × 0.1 × 15 × dt, which is 1.5 units per
					// second toward negative x.
					float dx = -Mathf.Sign (x) * (Mathf.Abs (x) - 0.35f) * 15 * Time.deltaTime;
					transform.position += new Vector3 (dx, 0, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs after the move in Update, so a frame never ends outside the bounds.
	/// </summary>
	void BoundControll () {
		if (transform.position.x < camBounds.xMin) {
			transform.position = new Vector3 (camBounds.xMin, transform.position.y, transform.position.z);
		}
		if (transform.position.x > camBounds.xMax) {
			transform.position = new Vector3 (camBounds.xMax, transform.position.y, transform.position.z);
		}
	}
}
