/*
 * Switches the player between walk and run while Left Shift is held, writing speed limits into the
 * CharacterMotor and bob settings into the main camera's HeadBobber. It also handles quitting,
 * screenshots and cursor locking.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

	[Header("Character Controller")]
	[Space(5)]
	public CharacterMotor motor;
	
	[Header("Walk Settings")]
	public float walkSpeed;
	public float walkBobSpeed;
	public float walkBobAmount;
	public float walkWobble;
	
	[Header("Run Settings")]
	[Space(5)]
	public float runSpeed;
	public float runBobSpeed;
	public float runBobAmount;
	public float runWobble;
	
	private HeadBobber bob;
	
	void Start () {
		// The main camera must carry a HeadBobber before SetWalk runs here.
		bob = Camera.main.GetComponent<HeadBobber>();
		SetWalk();
	}
	
	void SetWalk() {
		motor.movement.maxForwardSpeed = walkSpeed;
		// Sideways and backward limits scale from the forward speed, so a walkSpeed of 4 gives 3
		// sideways and 3.2 backward.
		motor.movement.maxSidewaysSpeed = walkSpeed * 0.75f;
		motor.movement.maxBackwardsSpeed = walkSpeed * 0.8f;
		
		bob.bobbingAmount = walkBobAmount;
		bob.bobbingSpeed = walkBobSpeed;
		bob.wobble = walkWobble;
	}
	
	void SetRun() {
		motor.movement.maxForwardSpeed = runSpeed;
		motor.movement.maxSidewaysSpeed = runSpeed * 0.75f;
		motor.movement.maxBackwardsSpeed = runSpeed * 0.8f;
		
		bob.bobbingAmount = runBobAmount;
		bob.bobbingSpeed = runBobSpeed;
		bob.wobble = runWobble;
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
		
		if(Input.GetKeyDown(KeyCode.LeftShift)) {
			SetRun();
		}
		else if(Input.GetKeyUp(KeyCode.LeftShift)) {
			SetWalk();
		}
		
		if(Input.GetKeyDown(KeyCode.R)) {
			// Names the file after the elapsed time and captures at three times screen resolution.
			Application.CaptureScreenshot(Time.time + ".png", 3);
		}
		
		if(Input.GetMouseButtonDown(0)) {
			Screen.showCursor = false;
			Screen.lockCursor = true;
		}
	}
}
