/*
 * Arms a five-second fuse on the first frame the object moves, then hides it, disables its
 * collider and shows the explosion objects.
 */
using UnityEngine;

public class BurgerExplosion : MonoBehaviour {

	public GameObject Fitil;
	public GameObject ExplosionSphere;
	public GameObject ExplosionParticles;
	private Vector3 tr_Old_pos;
	private Transform cached_Transf;
	private float TimerOfDoom;
	private bool EnableTimer;

	// Use this for initialization
	void Start () {
		cached_Transf = transform;
		tr_Old_pos = cached_Transf.position;
		// Puts the deadline far ahead so nothing can fire before movement arms the timer.
		TimerOfDoom = Time.time + 100000;
	}
	
	// Update is called once per frame
	void Update () {
		if(tr_Old_pos != cached_Transf.position) {
			Fitil.SetActive(true);
			if(!EnableTimer) {
				TimerOfDoom = Time.time + 5;
				EnableTimer = true;
			}
		}
		if(EnableTimer)	{
			if(Time.time > TimerOfDoom) {
				GetComponent<Renderer>().enabled = false;
				// Pushes the deadline far out so the explosion block does not repeat on the
				// following frames.
				TimerOfDoom = Time.time + 10000;
				ExplosionSphere.SetActive(true);
				ExplosionParticles.SetActive(true);
				Destroy(ExplosionParticles, 5);
				GetComponent<Collider>().enabled = false;
			}
		}
		// Keeps this frame's position so the next frame can detect movement.
		tr_Old_pos = cached_Transf.position;
	}
}
