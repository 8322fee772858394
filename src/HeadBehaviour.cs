/*
 * Drives a head's eye texture from the shared GameManager blood level and its own blink timers.
 * While awake, the eyes blink at random times; once the blood falls under the threshold or
 * CloseYourEyes is set, they stay shut for good. Collisions with objects tagged "inst" drain blood
 * from the same GameManager.
 */
using UnityEngine;

public class HeadBehaviour : MonoBehaviour {

	public Texture EyesOpen;
	public Texture EyesClose;
	public GameManager gm;
	public Renderer mr;
	public bool CloseYourEyes;
	/// <summary>
	/// Latch: once set true it is never cleared, so it stops all later blinking.
	/// </summary>
	private bool LowBlood;

	private bool blink;
	private float blinkTimer;
	/// <summary>
	/// Starts at 0, so the first blink begins on the first Update.
	/// </summary>
	private float blinkInterval;

	void Start () {
		mr = GetComponent<MeshRenderer>();
	}

	void Update () {
		// CloseYourEyes also sets LowBlood, so a single frame with it true keeps the eyes closed
		// from then on.
		if ((gm.bloodLevel < 1500 && !LowBlood) || CloseYourEyes) {
			LowBlood = true;
			mr.material.mainTexture = EyesClose;
		}

		if (!LowBlood && !CloseYourEyes) {
			if (!blink) {
				if (blinkInterval < Time.time) {
					blink = true;
					mr.material.mainTexture = EyesClose;
					// Eyes stay shut for 0.5 to 1 second.
					blinkTimer = Time.time + Random.Range (0.5f, 1f);
				}
			} else {
				if (blinkTimer < Time.time) {
					blink = false;
					mr.material.mainTexture = EyesOpen;
					// The next blink starts 5 to 12 seconds after the eyes reopen.
					blinkInterval = Time.time + Random.Range (5, 12f);
				}
			}
		}
	}

	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "inst") {
			gm.bloodLevel -= 50;
		}
	}
}
