using UnityEngine;

public class EndScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Touching the gate makes the next fade-out load the Mid scene instead of restarting.
	/// </summary>
	void OnTriggerEnter()
	{
		MasterControl.instance.passedThroughGate = true;
	}
}
