/*
 * Copies the main camera's field of view once and its rotation every frame. LateUpdate lets the
 * copy follow that frame's camera movement.
 */
using UnityEngine;

public class SkyCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
		camera.fieldOfView = Camera.main.fieldOfView;
	}
	
	void LateUpdate () {
		transform.rotation = Camera.main.transform.rotation;
	}
}
