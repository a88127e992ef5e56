/*
 * Keeps the camera behind and above a target, easing its yaw and height toward the target's each
 * frame and then aiming at the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharp : MonoBehaviour
{
	// camera Follow 
	public Transform target;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	void Start() {
		
	}
	// Height and distance from target
	void LateUpdate()
	{
		if( !target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		
		// Smoothly move the angle towards the target's angle
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Each frame covers damping × deltaTime of the remaining gap: at 3 and 0.02 s, that is 6
		// percent of the angle gap. LerpAngle takes the short way round, so going from 350 to 10
		// degrees turns 20.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		// Target decide
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// The position is rebuilt from the target every frame: distance units behind along the
		// eased yaw, with only the height then replaced, so the distance itself is not damped.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		transform.LookAt (target);
	}
}
