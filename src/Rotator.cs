using UnityEngine;

/// <summary>
/// Rotates by a fixed amount every frame, so speed depends on frame rate.
/// </summary>
public class Rotator : MonoBehaviour {
	public Vector3 rotate;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rotate);
	}
}
