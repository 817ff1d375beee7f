/*
 * Gives the attached audio source a random pitch between minPitch and maxPitch once at start, then
 * disables itself.
 */
using UnityEngine;

public class RandomPitch : MonoBehaviour {
	public float minPitch;
	public float maxPitch;

	// Use this for initialization
	void Start () {
		audio.pitch = (Random.Range(minPitch, maxPitch));
		enabled = false;
	}

	void Update () {
	
	}
}
