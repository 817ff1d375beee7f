using UnityEngine;

public class MonsterScript : MonoBehaviour {
	private GameObject player;
	public bool isHead;
	private Vector3 lookPos;
	// Use this for initialization
	void Start () {
		player = Camera.main.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// Bodies turn only around the vertical axis; heads also tilt towards the camera.
		lookPos = player.transform.position;
		if (!isHead)
		{
			lookPos.y = transform.position.y;
		}
		transform.LookAt(lookPos);
	}
}
