/*
 * Exposes one public method that passes its string straight to Application.OpenURL.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour {

	public void OpenGameURL(string sURL) {
		Application.OpenURL(sURL);
	}

}
