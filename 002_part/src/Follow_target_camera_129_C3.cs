/*
 * Moves the camera to the target's x and z every frame once SetFollow(true) is called, keeping the
 * height the camera had in Awake. SetCameraDistance starts a two-phase move of the target along z.
 * The target is first pushed forward to a limit, then pulled back until it sits 6.1457 units
 * behind its parent, and after that plain following resumes.
 */
using UnityEngine;

public class Follow_target_camera_129_C3 : MonoBehaviour
{
	public Transform target;
	
	public bool bDistanceMode;
	
	private Transform myTransform;
	
	private Vector3 tempPos;
	
	private float camHeight;
	
	private bool bStart;
	
	private float distance;
	
	private float limitTargetPos;
	
	private float movingTime;
	
	private float originTargetPos;

	private bool bOriginMode;
	
	private float temp;
	
	public Follow_target_camera_129_C3 (){
		movingTime = 1;
	}
	
	public virtual void Awake (){
		myTransform = gameObject.transform;
		// The height is captured only once, so the camera ignores the target's y for as long as it
		// follows.
		camHeight = gameObject.transform.position.y;
	}
	
	public virtual void Update (){
		if (bStart)
		{
			if (bDistanceMode)
			{
				if (!bOriginMode)
				{
					Vector3 targetPos = target.position;
					// The step is distance/50 per frame, not per second; for example, distance 10
					// moves the target 0.2 units each frame.
					targetPos.z = target.position.z + (distance / 50f);
					target.position = targetPos;
				
					// tempPos holds the target position copied at the end of the previous Update,
					// so the limit is detected a frame late and then clamped to limitTargetPos.
					if (tempPos.z >= limitTargetPos)
					{
						targetPos = target.position;
						targetPos.z = limitTargetPos;
						target.position = targetPos;
						bOriginMode = true;
					}
				}
				else
				{
					Vector3 targetPos = target.position;
					// The return pass moves at half the forward speed, and the target must have a
					// parent here.
					targetPos.z = target.position.z - (distance / 100f);
					target.position = targetPos;
					if (target.position.z <= target.parent.position.z - 6.1457f)
					{
						targetPos = target.position;
						targetPos.z = target.parent.position.z - 6.1457f;
						target.position = targetPos;
						bDistanceMode = false;
					}
				}
			}
			tempPos = target.position;
			tempPos.y = camHeight;
			myTransform.transform.position = tempPos;
		}
	}
	
	public virtual void SetFollow ( bool  bFollow  ){
		bStart = bFollow;
	}
	
	/// <summary>
	/// The target must already be set; a z of 2 with add_distance 10 gives a limit of 12.
	/// </summary>
	public virtual void SetCameraDistance ( float  add_distance  ){
		bDistanceMode = true;
		bOriginMode = false;
		distance = add_distance;
		originTargetPos = target.transform.position.z;
		limitTargetPos = (target.transform.position.z + add_distance);
	}
	
	public virtual void UpdateComplete (){
		bDistanceMode = false;
	}
	
}
