// Replacement for Unity's standard CharacterMotor script, written from its callers in src/: it moves
// its object by the input direction at the speeds per direction, pulls it down by gravity, stands it
// one unit above the ground that Physics.Raycast finds, and jumps from there.
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public class CharacterMotorMovement
	{
		public float maxForwardSpeed = 6;
		public float maxSidewaysSpeed = 6;
		public float maxBackwardsSpeed = 6;
		public float gravity = 20;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public Vector3 inputMoveDirection;
	public bool inputJump;
	public bool grounded;
	public float jumpSpeed = 8;
	private float verticalSpeed;

	void Update()
	{
		// The input in the object's own frame: z forward or backwards, x sideways.
		var local = Quaternion.Inverse(transform.rotation) * inputMoveDirection;
		local.x *= movement.maxSidewaysSpeed;
		local.z *= local.z > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed;
		local.y = 0;
		var position = transform.position + transform.rotation * local * Time.deltaTime;

		verticalSpeed -= movement.gravity * Time.deltaTime;
		var hit = new RaycastHit();
		// Ground within a little over a unit below, or passed through by this frame's fall.
		grounded = verticalSpeed <= 0 && Physics.Raycast(position, Vector3.down, out hit, 1.1f - verticalSpeed * Time.deltaTime);
		if (grounded)
		{
			position.y = hit.point.y + 1;
			verticalSpeed = inputJump ? jumpSpeed : 0;
		}
		else
		{
			position.y += verticalSpeed * Time.deltaTime;
		}
		transform.position = position;
	}
}
