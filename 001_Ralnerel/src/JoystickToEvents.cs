/*
 * Turns the Horizontal and Vertical input axes into a speed from 0 to 1 and a signed turn
 * direction from -1 to 1 relative to the character. The stick is read in the camera's frame,
 * flattened onto the ground.
 */
using UnityEngine;

public class JoystickToEvents : MonoBehaviour {
	public static void Do(Transform root, Transform camera, ref float speed, ref float direction) {

		Vector3 rootDirection = root.forward;

		float horizontal = Input.GetAxis("Horizontal");
		float vertical = Input.GetAxis("Vertical");

		Vector3 stickDirection = new Vector3(horizontal, 0, vertical);

		Vector3 CameraDirection = camera.forward; 
		CameraDirection.y = 0.0f; 
		// Rotates the stick input so that pushing up means the camera's forward direction on the
		// ground plane.
		Quaternion referentialShift = Quaternion.FromToRotation(Vector3.forward, CameraDirection);

		Vector3 moveDirection = referentialShift * stickDirection;
		
		Vector2 localMove = new Vector2(horizontal, vertical);
					
		// For example, a full diagonal (1,1) has magnitude 1.41 and is clamped to 1.
		speed = Mathf.Clamp(localMove.magnitude, 0, 1);
		// Below 0.01 the stick is treated as centred, and direction is reset to 0.
		if(speed > 0.01f)
		{
			Vector3 cross = Vector3.Cross (rootDirection, moveDirection);
			// A target 90° to the right gives 0.5. A negative cross.y, meaning the target is to
			// the left, makes the result negative, for example -0.5.
			direction = Vector3.Angle(rootDirection, moveDirection)/ (180) * (cross.y < 0 ? -1 : 1);
		}
		else { direction = 0;}
	}
}
