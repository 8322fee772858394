using UnityEngine;

public class ExplosionSphereGrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Grows 5 per second for 0.2 s, ending about 1 unit larger.
		Destroy(gameObject, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale += Vector3.one * Time.deltaTime * 5f;
	}
}
