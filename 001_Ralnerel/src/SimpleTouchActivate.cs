/*
 * Activates ActivateTarget when a touch ends on the object named touchTargetName. Update handles
 * the first touch that began or ended this frame. On release, a ray from targetCam, or from the
 * main camera when none is set, finds the hit object, which must also be tagged TouchAble.
 */
using UnityEngine;

public class SimpleTouchActivate : MonoBehaviour {
	
	public Camera targetCam;
	public string touchTargetName;
	public GameObject ActivateTarget;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			for(int touchNum =0; touchNum<Input.touchCount; touchNum++){
				Touch curTouch = Input.GetTouch(touchNum);
				
				if(curTouch.phase == TouchPhase.Began){
					touchBegan(curTouch.position);
					// The break means only one began or ended touch is handled per frame, the one
					// with the lowest index.
					break;
				}else if(curTouch.phase == TouchPhase.Ended){
					touchRelease(curTouch.position);
					break;
				}
			}
		}
	}
	
	void touchBegan(Vector3 position){
	}
	
	void touchRelease(Vector3 position){
		GameObject TouchTarget = GetTouchObject(position);
		if(TouchTarget!=null && TouchTarget.name.Equals(touchTargetName)){
			ActivateTarget.SetActive(true);
		}
		
	}
	
	
	GameObject GetTouchObject(Vector3 position){
		RaycastHit hit;
		GameObject returnObject = null;
		Camera _cam = targetCam ? targetCam : Camera.main;
						if (targetCam) {
								_cam = targetCam;       
						}
		Ray ray = _cam.ScreenPointToRay (position);
					
		if (Physics.Raycast (ray.origin,ray.direction*10, out hit)){
			if(hit.collider.gameObject.tag.Equals("TouchAble")){
				returnObject = hit.collider.gameObject;
			}
		}
					
		return returnObject;
	}
}
