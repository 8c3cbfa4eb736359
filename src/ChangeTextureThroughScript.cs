/*
 * Replaces the renderer's main texture with the assigned one when the object starts.
 */
using UnityEngine;

public class ChangeTextureThroughScript : MonoBehaviour {
	public Texture MainTex;
	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().material.SetTexture("_MainTex", MainTex);
	}
}
