/*
 * Keeps this camera's field of view and rotation matched to the main camera. The rotation is
 * copied in OnPreRender, just before this camera draws.
 */
using UnityEngine;

public class SkyCamera : MonoBehaviour {
	public Transform camTransform;

	// Use this for initialization
	void Start () {
		camera.fieldOfView = Camera.main.fieldOfView;
		camTransform = Camera.main.transform;
	}
	
	void OnPreRender()
	{
		transform.rotation = camTransform.rotation;
	}
}
