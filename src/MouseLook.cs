/*
 * Turns the object from mouse input on yaw, pitch or both. Each axis is smoothed by averaging the
 * new reading with the two previous smoothed values.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
	
	public enum RotationAxes { 
		MouseXAndY = 0, 
		MouseX = 1,
		MouseY = 2
	}
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;
	
	private float oldX = 0;
	private float oldY = 0;
	private float oldX2 = 0;
	private float oldY2 = 0;
	
	private float newX = 0;
	private float newY = 0;
	private float currX = 0;
	private float currY = 0;
	
	private float rotationY = 0F;

	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY) {
			newX = Input.GetAxis("Mouse X");
			newY = Input.GetAxis("Mouse Y");
			
			// The old values hold smoothed results, so a steady input of 3 from rest gives 1, 1.33
			// and 1.78, and converges to 3.
			currX = (newX + oldX + oldX2) / 3f;
			currY = (newY + oldY + oldY2) / 3f;
			
			// Yaw is read back from the transform and is not clamped. Only pitch is kept in
			// rotationY and clamped to minimumY..maximumY.
			float rotationX = transform.localEulerAngles.y + currX * sensitivityX;
			
			rotationY += currY * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Pitch is negated so that moving the mouse up tilts the view up.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
			
			oldX2 = oldX;
			oldX = currX;
			oldY2 = oldY;
			oldY = currY;
			
		} else if (axes == RotationAxes.MouseX) {
			newX = Input.GetAxis("Mouse X");
			currX = (newX + oldX + oldX2) / 3f;
			
			transform.Rotate(0, currX * sensitivityX, 0);
			
			oldX2 = oldX;
			oldX = currX;
			
		}
		else {
			newY = Input.GetAxis("Mouse Y");
			currY = (newY + oldY + oldY2) / 3f;
			
			rotationY += currY * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			
			oldY2 = oldY;
			oldY = currY;
		}
	}
	
	void Start ()
	{
		// Freezing rotation keeps physics from turning the body against the mouse.
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
