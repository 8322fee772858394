/*
 * Changes the GameManager blood level when this trigger touches pickups or bombs, and marks each
 * item so it only counts once.
 */
using UnityEngine;

public class HealsAndBombs : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "HealthPack") {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().bloodLevel += 1000;
			// Retagging means the next touch no longer matches, so a pack heals 1000 only once;
			// the black colour shows it is spent.
			other.GetComponent<Renderer>().material.color = Color.black;
			other.tag = "Untagged";
		} else if (other.tag == "HealthMini") {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().bloodLevel += 500;
			other.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A bomb counts on its first staying frame, and clearing its tag stops repeat hits of 3000.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if (other.tag == "BurgerBomb") {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().bloodLevel -= 3000;
			other.tag = "Untagged";
		}
	}
}
