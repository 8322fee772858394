using UnityEngine;

public class ElectricSawRotating : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Half a turn per second about the local forward axis.
		transform.Rotate(Vector3.forward * 180.0f * Time.deltaTime);
	}
}
