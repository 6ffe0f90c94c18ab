/*
 * Makes the camera track the target's x and z at the height the camera had on Awake, but only
 * after SetFollow(true). SetCameraDistance also pushes the target forward along z each frame until
 * it passes a limit.
 */
using UnityEngine;

[System.Serializable]
public class FollowTarget_Camera : MonoBehaviour
{
	public Transform target;
	private Transform myTransform;
	private Vector3 tempPos = Vector3.zero;
	private float camHeight;
	private bool bStart = false;
	private float distance = 0;
	private float limitTargetPos = 0;
	private float movingTime = 1f;
	private float temp = 0;	
	public bool bDistanceMode = false;
	
	// Use this for initialization
	public virtual void  Awake (){
		myTransform = gameObject.transform;
		camHeight = gameObject.transform.position.y;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(bStart) {
			if(bDistanceMode) {
				var movePos = target.position;
				// The step is distance/50 per frame, whatever the frame time.
				movePos.z = (target.position.z + distance / 50);
				target.position = movePos;
				Debug.Log(" z : " + tempPos.z + ", limitTargetPos : " + limitTargetPos);
				// tempPos still holds the previous frame's position, so with distance 10 from z 0
				// the target reaches 10.2 on frame 51 and is then clamped back to 10.
				if(tempPos.z >= limitTargetPos) { // 분리처리
					bDistanceMode = false;
					var limitPos = target.position;
					limitPos.z = limitTargetPos;
					target.position = limitPos;
				}
			}
			
			tempPos = target.position;
			tempPos.y = camHeight;		
			
			myTransform.transform.position = tempPos;
		}
	}
	
	//-----------------------------------
	public virtual void  SetFollow ( bool bFollow  ){
		bStart = bFollow;
	}
	
	public virtual void  SetCameraDistance ( float add_distance  ){
		bDistanceMode = true;
		distance = add_distance;
		limitTargetPos = target.transform.position.z + add_distance;
	}
	
	public virtual void  UpdateDistance (){
	
	}
	
	public virtual void  UpdateComplete (){
		bDistanceMode = false;
	}
	
	public virtual void  Main (){}
}
