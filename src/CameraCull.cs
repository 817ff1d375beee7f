/*
 * Sets a per-layer cull distance on the attached camera from the paired layer and distance arrays,
 * and routes mouse events only to layers the camera does not render.
 */
using UnityEngine;

public class CameraCull : MonoBehaviour {
	public int[] cullLayer;
	public float[] cullDistance;
	private float[] distances = new float[32];

	void Awake()
	{
		for (var x = 0; x < cullLayer.Length; x++)
		{
			distances[cullLayer[x]] = cullDistance[x];
			camera.layerCullDistances = distances;
		}
		camera.eventMask = ~camera.cullingMask;
	}

	void Update () {
	
	}
}
