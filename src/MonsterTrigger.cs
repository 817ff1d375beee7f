/*
 * Runs a click-driven conversation with a monster. While the player is inside the trigger and
 * looking at the head, a click freezes the player and starts DoTalk. DoTalk shows an introduction,
 * then secret lines, then spoken lines, waiting waitTime and then a click between each, until
 * patience reaches -2. It then unfreezes the player and raises patience by one, so every later
 * visit yields a single spoken line.
 */
using UnityEngine;
using System.Collections;

public class MonsterTrigger : MonoBehaviour {
	private bool triggered;
	private bool inTrigger;
	public Transform myHead;
	public float turnSpeed;
	private bool facing;
	
	public float waitTime;
	private Vector3 homeRot;
	private bool ended = true;
	private bool spoken;
	
	private bool intro;
	private int speakType;
	private int patience;
	
	// Use this for initialization
	void Start () {
		// Patience is 1 or 2. Starting from 2, one conversation runs intro (to 1), secret (to 0),
		// secret (to -1), spoken (to -2), and then ends at -1.
		patience = Random.Range(1,3);
		// Per-frame work is not needed, because the trigger callbacks and coroutines drive
		// everything.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter()
	{
		inTrigger = true;
		StartCoroutine(InTrigger());
	}
	void OnTriggerExit()
	{
		inTrigger = false;
		triggered = false;
		ended = true;
	}
	private IEnumerator InTrigger()
	{
		while (inTrigger && !triggered)
		{
			yield return null;
			// The dot product of the camera's forward with the reverse of the head's forward
			// exceeds 0.8 only when the camera faces the head's front within about 37 degrees.
			if (Input.GetMouseButtonDown(0) && patience > -2 && !triggered && !facing && ended && Vector3.Dot(Camera.main.transform.forward, -myHead.forward) > 0.8f)
			{
				if (!facing)
				{
					facing = true;
					triggered = true;
					MasterControl.instance.FreezeChar();
					StartCoroutine(DoTalk());
				}
			}
		}
	}
	private IEnumerator CheckLook()
	{
		while (inTrigger && triggered && !facing)
		{
			yield return null;
		}
	}
	
	private IEnumerator DoTalk()
	{
		Talker.instance.RandomPitch();
		while (patience > -2)
		{
			Talker.instance.isTalking = true;
			Talker.instance.Talk();
			// The first exchange ever is the name introduction. After that, secrets are shown
			// while patience is above -1, then ordinary lines.
			if (!intro)
			{
				speakType = 2;
				intro = true;
			}
			else if (patience > -1)
			{
				speakType = 1;
			}
			else
			{
				speakType = 0;
			}
			MasterControl.instance.ShowText(speakType);
			patience--;
			if (patience == 0)
			{
				spoken = true;
			}
			yield return new WaitForSeconds(waitTime);
			facing = false;
			while (!facing)
			{
				yield return null;
				// A click advances the conversation and clears isTalking, which ends Talker's
				// current babble loop.
				if (Input.GetMouseButtonDown(0))
				{
					facing = true;
					Talker.instance.isTalking = false;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		MasterControl.instance.HideText();
		MasterControl.instance.UnFreezeChar();
		ended = true;
		triggered = false;
		facing = false;
		// Leaves patience at -1, so the next visit passes the patience check and gets one spoken
		// line.
		patience ++;
	}
}
