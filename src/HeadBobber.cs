/*
 * Bobs the camera up and down while movement keys are held and plays a random footstep once per
 * bob cycle. It also rolls the camera by a wobble term. Height and roll apply only while the
 * parent's CharacterMotor is grounded.
 */
using UnityEngine;

public class HeadBobber : MonoBehaviour {
	
	public float bobbingSpeed = 0.18f;
	public float bobbingAmount = 0.2f;
	public float midpoint = 2.0f;
	
	public AudioClip[] sounds = new AudioClip[6];
	
	private float timer = 0.0f;
	private float timer2 = 0.0f;
	
	public float wobble = 0.0f;
	private float wobbler = 0.0f;
	private CharacterMotor cMotor;
	
	void Start() {
		cMotor = transform.parent.GetComponent<CharacterMotor>();
	}
	
	void LateUpdate () {
		float waveslice = 0.0f;
		float horizontal = Input.GetAxis("Horizontal");
		float vertical = Input.GetAxis("Vertical");
		Vector3 localPos = transform.localPosition;
		
		if (Mathf.Abs(horizontal) == 0 && Mathf.Abs(vertical) == 0) {
			timer = 0.0f;
			timer2 = 0.5f;
		}
		else {
			wobbler = Mathf.Sin(timer2);
			// Since timer is wrapped into the range 0 to pi, this reduces to sin(timer). It peaks
			// at 1 at pi/2, where the height becomes midpoint plus bobbingAmount times the clamped
			// input.
			waveslice = (Mathf.Abs(Mathf.Sin(timer)) + Mathf.Sin(timer) / 2f) / 1.5f;
			
			timer = timer + bobbingSpeed * Time.deltaTime;
			timer2 = timer2 + bobbingSpeed * Time.deltaTime;
			
			if (timer > Mathf.PI) {
				timer = timer - (Mathf.PI);
				if(cMotor.grounded) {
					audio.clip = sounds[Random.Range(0, sounds.GetLength(0))];
					audio.Play();
				}
			}
		}
		
		if (waveslice != 0) {
			float translateChange = waveslice * bobbingAmount;
			
			float totalAxes = Mathf.Abs(horizontal) + Mathf.Abs(vertical);
			totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);
			
			translateChange = totalAxes * translateChange;
			localPos.y = midpoint + translateChange;
		}
		else {
			localPos.y = midpoint;
		} 
		
		if(cMotor.grounded) {
			transform.localPosition = localPos;
			// The roll is added to the current rotation each frame, not set.
			transform.Rotate(new Vector3(0f, 0f, wobbler * wobble));
		}
	}
}
