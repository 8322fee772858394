/*
 * Copies the reference renderer's material colour onto this renderer every frame.
 */
using UnityEngine;

public class IntestineColorization : MonoBehaviour {

	public Renderer ReferenceRenderer;
	public Renderer MyRenderer;

	void Start () {
		MyRenderer = GetComponent<Renderer> ();
	}

	void Update () {
		MyRenderer.material.color = ReferenceRenderer.material.color;
	}
}
