/*
 * Acts as a singleton voice. Talk restarts a coroutine that plays random clips, and MonsterTrigger
 * calls RandomPitch once per conversation and Talk once per line. Clearing isTalking ends the
 * babble early.
 */
using UnityEngine;
using System.Collections;

public class Talker : MonoBehaviour {
	public static Talker instance;
	public AudioClip[] clips;
	public float minPitch;
	public float maxPitch;
	public float minWait;
	public float maxWait;
	private float myPitch;
	public bool isTalking;

	private int talkWords;
	private int wordsSpoke;
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	public void Talk()
	{
		// Stopping first keeps only one babble running when Talk is called again.
		StopAllCoroutines();
		StartCoroutine(TalkC());
	}
	private IEnumerator TalkC()
	{
		wordsSpoke = 0;
		// The integer Random.Range excludes its maximum, so a babble is 2 to 6 clips.
		talkWords = Random.Range(2,7);
		while (isTalking && wordsSpoke < talkWords)
		{
			// A new clip starts only after the previous one finishes; otherwise the loop just
			// waits another random interval.
			if (!audio.isPlaying)
			{
				// Pitch drifts by up to ±0.1 per clip from the base set by RandomPitch, and the
				// drift carries over between lines.
				audio.pitch = (myPitch += Random.Range(-0.1f,0.1f));
				audio.clip = clips[Random.Range(0,clips.Length)];
				audio.Play();
				wordsSpoke++;
			}
			yield return new WaitForSeconds(Random.Range(minWait,maxWait));
		}
		isTalking = false;
	}
	public void RandomPitch()
	{
		myPitch = Random.Range(minPitch,maxPitch);
	}

	void Update () {
	
	}
}
