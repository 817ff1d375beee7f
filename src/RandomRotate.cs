/*
 * Gives this object a random starting orientation unless hedro is set, then spins it by rotate
 * degrees per second each frame.
 */
using UnityEngine;

public class RandomRotate : MonoBehaviour {
	public Vector3 rotate;
	public bool hedro;
	// Use this for initialization
	void Start () {
		if (!hedro)
		{
			transform.rotation = Quaternion.Euler(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f));
		}
	}

	void Update () {
		transform.Rotate(rotate * Time.deltaTime);
	}
}
