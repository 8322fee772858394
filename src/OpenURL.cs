/*
 * Exposes one public method that passes its string to Application.OpenURL.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

	
	public void OpenURLstr(string URL){
		Application.OpenURL (URL);
	}
}
