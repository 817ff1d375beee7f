/*
 * Makes this object's camera render a depth texture, set once at start.
 */
using UnityEngine;

public class Depth : MonoBehaviour {
	
	void Start () {
		camera.depthTextureMode = DepthTextureMode.Depth;
	}
	
	void Update () {
	}
}
