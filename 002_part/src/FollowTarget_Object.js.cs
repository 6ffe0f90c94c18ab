/*
 * Once SetStart is called, makes the target bob around the height it had on Awake and keeps this
 * object on it; SetStop freezes both where they are. Each cycle rises past targetHeight +
 * targetHeightRange, falls below targetHeight − targetHeightRange, then picks a new random range
 * and speed.
 */
using UnityEngine;

[System.Serializable]
public class FollowTarget_Object : MonoBehaviour
{
	public Transform target;
	public bool bStart = false;
	public float heightMinRange = 0f;
	public float heightMaxRange = 0.2f;
	public float speedMinRange = -0.005f;
	public float speedMaxRange = 0.005f;
	
	private Transform myTransform;
	private float targetHeight = 0;
	private float targetHeightRange = 0;
	private float targetMoveSpeed = 0;
	private bool bObjectUp = false;
	private bool bObjectDown = false;
	
	// Use this for initialization
	public virtual void  Awake (){
		myTransform = gameObject.transform;
		targetHeight = target.transform.position.y;
	}
	
	public virtual void  Start (){}
	
	
	// Update is called once per frame
	public virtual void  Update (){
		if(bStart) {
			if(bObjectUp) {
				var upPos = target.position;
				// Speed is per frame, not per second, so the bobbing rate follows the frame rate.
				upPos.y = (target.position.y + targetMoveSpeed);
				target.position = upPos;
				if(target.position.y > (targetHeight + targetHeightRange)) {
					bObjectUp = false;
					bObjectDown = true;
				}
			}
			else if(bObjectDown) {
				var downPos = target.position;
				downPos.y = (target.position.y - targetMoveSpeed);
				target.position = downPos;
				if(target.position.y < (targetHeight - targetHeightRange)) {
					bObjectUp = true;
					bObjectDown = false;
					// With the defaults, later ranges fall between 0.1 and 0.3 and speeds between
					// 0.005 and 0.015 per frame; the first range, set by SetStart, falls between
					// 0.2 and 0.4.
					targetHeightRange = 0.1f + Random.Range(heightMinRange, heightMaxRange);
					targetMoveSpeed = 0.01f + Random.Range(speedMinRange, speedMaxRange);
				}
			}
			
			myTransform.transform.position = target.position;
		}
	}
	//--------------------------------------
	public virtual void  SetStart (){
		bStart = true;
		bObjectUp = true;
		bObjectDown = false;
		
		targetHeightRange = 0.2f + Random.Range(heightMinRange, heightMaxRange);
		targetMoveSpeed = 0.01f + Random.Range(speedMinRange, speedMaxRange);
	}
	
	public virtual void  SetStop (){
		bStart = false;
	}
	
	public virtual void  Main (){}
}
