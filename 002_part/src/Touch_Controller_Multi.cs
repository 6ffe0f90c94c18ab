/*
 * Picks and drags objects under a pointer and reports to game_Controller by SendMessage. It reads
 * Input touches on Android and iPhone players and the mouse on other platforms. Update does
 * nothing while Time.timeScale is 0 or touch is disabled. Otherwise TouchListener puts the hit
 * transform itself in target on press and moves it on X, Y and Z during the hold. On release it
 * sends ActionObject, clears target and may start a cooldown. In touch-position feedback mode the
 * pointer position is sent to game_Controller every frame instead of dragging.
 */
using UnityEngine;

[System.Serializable]
public class Touch_Controller_Multi : MonoBehaviour
{
	RaycastHit hit = new RaycastHit();
	GameObject hitGameObject;
	Ray ray;
	Transform target;
	
	Vector3 targetScreenPos;
	Vector3 targetOffset;
		
	bool onMouseDrag = false;
	Vector3 oldMousePos = Vector3.zero;
	
	/// <summary>
	/// isTouch is recomputed every frame; touchPosition keeps its last value between presses.
	/// </summary>
	bool isTouch = false;
	Vector3 touchPosition;
	
	public GameObject game_Controller;
	
	public bool isTouchEnable = true;
	public bool dragMode = true;
	public bool dragFeedback = false;
	/// <summary>
	/// When true, dragging is skipped and the pointer position is forwarded to game_Controller
	/// instead.
	/// </summary>
	public bool touchPositionFeedbackMode = false;
	public Camera targetCamera;
	
	public float raycastDistance = 50.0f;
	public float dragSlowSpeed = 1.0f;
		
	public AudioClip downSound;
	public AudioClip upSound;
	public GameObject dragSound;
	
	public float coolTime = 0;
	public GameObject[] ignoreTouchObject;
	public GameObject[] ignoreDragObject;
	

	public bool freezeDragXaxis = false;
	public bool freezeDragYaxis = false;
	public bool freezeDragZaxis = false;
	
	public GameObject onlyTouchDragObject;
	public bool onlyTouchDrag = false;
	
	// 드래그 허용 구간
	public float scopeMaxX = 0;
	/// <summary>
	/// Each bound applies only when it is above zero; 0 or a negative value leaves that side
	/// unclamped.
	/// </summary>
	public float scopeMinX = 0;	
	public float scopeMaxY = 0;
	public float scopeMinY = 0;	
	public float scopeMaxZ = 0;
	public float scopeMinZ = 0;
	
	
	void Start () {
		target = null;	
	}
	
	
	void Update () {
		        
	    // While timeScale is 0 there is no selection, no drag and no drag-sound toggling.
	    if(Time.timeScale == 0){
	        return;
	    }
	    
		if(Get_TouchEnable())
			TouchListener();

		if (dragSound != null) {
			if(!dragSound.activeSelf && onMouseDrag == true)
				dragSound.SetActive(true);
			if(dragSound.activeSelf && !onMouseDrag)
				dragSound.SetActive(false);
		}
	}
	
	// GetTouch(_i).position = 현재 위치
	// GetTouch(_i).phase == TouchPahse.Begin = 터치 시작
	// GetTouch(_i).phase == TouchPahse.Moved = 이동
	// GetTouch(_i).phase == TouchPahse.Stationary = 누른상태로 정지
	// GetTouch(_i).phase == TouchPahse.Ended = 터치 끝
	
	public virtual void TouchListener () {
		// Cleared every frame so that a touch counts only on frames where it is actually detected.
		isTouch = false;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
		int touchCount = Input.touchCount;
		if( touchCount > 0) {
			int maxId = 0;
			int i = 0;
			isTouch = true;
			
			for (i = 0; i < touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if(touch.fingerId > maxId)
					maxId = touch.fingerId;
			}
			
			// The last entry of the touch list drives the pointer, so with several fingers down
			// the order Unity reports decides which finger is followed.
			touchPosition = (Vector3)Input.GetTouch(touchCount - 1).position;
			
		}	
		
		// On touch devices a selection is tried on every frame a finger is down while nothing is
		// held, not only on first contact, so sliding a finger onto an object can pick it up.
		if (null == Get_HitObject() && isTouch && !touchPositionFeedbackMode) {	
			ray = targetCamera.ScreenPointToRay (touchPosition);
			if (Physics.Raycast(ray, out hit, raycastDistance)) {
							
				// The early return also skips the feedback and drag code for this frame.
				if(onlyTouchDrag == true && onlyTouchDragObject.gameObject != hit.transform.gameObject) {
					return;
				}
				
				// Ignored objects are neither selected nor reported; target stays null and the
				// else below clears onMouseDrag.
				if(!isIgnoreObject(hit.transform)) {
					if (hit.transform)
						Set_HitObject(hit.transform);
					
					game_Controller.SendMessage("HitObject", Get_HitObject());
				}
				
				if(null != Get_HitObject()){
					onMouseDrag = true;
				
					if (downSound && hit.transform.gameObject != null) {
						audio.PlayOneShot(downSound);
					}
					
					// Press depth and grab offset are fixed here and reused for the whole drag.
					targetScreenPos = targetCamera.WorldToScreenPoint (target.position);
					
					oldMousePos = new Vector3 (touchPosition.x, touchPosition.y, targetScreenPos.z);
					targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint (new Vector3 (touchPosition.x, touchPosition.y, targetScreenPos.z));
				} else {
					onMouseDrag = false;
				}
				
			} else {
				game_Controller.SendMessage("NULLHitObject");
			}
			
		} else if (Get_HitObject() && touchCount <= 0) {
			
			// Reached once every finger has lifted while an object is held; on touch devices this
			// release also runs in feedback mode.
			game_Controller.SendMessage("ActionObject", Get_HitObject());
			
			if (upSound)
				audio.PlayOneShot(upSound);
			
			onMouseDrag = false;
			Set_HitObject(null);
			
			// Touch stays off for coolTime seconds until the scheduled Enable_Touch runs.
			if(coolTime > 0) {
				Disable_Touch();
				Invoke("Enable_Touch",coolTime);
			}
		}
		
		

		// Sent every frame, including frames with no finger down, when the last known position is
		// repeated.
		if(touchPositionFeedbackMode) {
			game_Controller.SendMessage("TouchPositionFeedback", touchPosition);
		} else {
			if (Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject(Get_HitObject())) {
				
				Vector3 mousePos = new Vector3 ();
				
				// Smoothing example: with dragSlowSpeed 0.25, old x 100 and finger x 300, the new
				// point is 150.
				if(dragSlowSpeed >= 1) {
					mousePos = new Vector3 (touchPosition.x, touchPosition.y, targetScreenPos.z);
				} else {
					mousePos.x = oldMousePos.x + (touchPosition.x - oldMousePos.x) * dragSlowSpeed;
					mousePos.y = oldMousePos.y + (touchPosition.y - oldMousePos.y) * dragSlowSpeed;
					mousePos.z = targetScreenPos.z;
				}
				
				Vector3 targetXYZPos;
				targetXYZPos = targetCamera.ScreenToWorldPoint (mousePos) + targetOffset;
				if(scopeMaxX > 0 && targetXYZPos.x > scopeMaxX)
					targetXYZPos.x = scopeMaxX;
				if(scopeMinX > 0 && targetXYZPos.x < scopeMinX)
					targetXYZPos.x = scopeMinX;
					
				if(scopeMaxY > 0 && targetXYZPos.y > scopeMaxY)
					targetXYZPos.y = scopeMaxY;
				if(scopeMinY > 0 && targetXYZPos.y < scopeMinY)
					targetXYZPos.y = scopeMinY;
					
				if(scopeMaxZ > 0 && targetXYZPos.z > scopeMaxZ)
					targetXYZPos.z = scopeMaxZ;
				if(scopeMinZ > 0 && targetXYZPos.z < scopeMinZ)
					targetXYZPos.z = scopeMinZ;
					
				// Axes are written one at a time, each reading the position left by the previous
				// write, so frozen axes keep their current values in any combination.
				if(freezeDragXaxis == false)
					target.position = target.position = new Vector3(targetXYZPos.x, target.position.y, target.position.z);
				
				if(freezeDragYaxis == false)
					target.position = target.position = new Vector3(target.position.x, targetXYZPos.y, target.position.z);
				
				if(freezeDragZaxis == false)
					target.position = target.position = new Vector3(target.position.x, target.position.y, targetXYZPos.z);

				oldMousePos = new Vector3 (mousePos.x, mousePos.y, mousePos.z);
				
				
				if(dragFeedback)
					game_Controller.SendMessage("DragObject", Get_HitObject());
				
			}
		}
		} else {
		// touchPosition is updated only on the press frame; the drag afterwards reads
		// Input.mousePosition directly.
		if(Input.GetMouseButtonDown(0)){
			isTouch = true;
			touchPosition = Input.mousePosition;
		}
		
		// On this path feedback mode skips the whole selection block, mouse-up release included,
		// so an object held when the mode is switched on stays held until the mode is turned off.
		if(touchPositionFeedbackMode) {
			game_Controller.SendMessage("TouchPositionFeedback", touchPosition);
		} else {
			if (null == Get_HitObject() && isTouch && !touchPositionFeedbackMode) {	
				ray = targetCamera.ScreenPointToRay (touchPosition);
				if (Physics.Raycast(ray, out hit, raycastDistance)) {
								
					if(onlyTouchDrag == true && onlyTouchDragObject.gameObject != hit.transform.gameObject) {
						return;
					}
					
					if(!isIgnoreObject(hit.transform)) {
						if (hit.transform)
							Set_HitObject(hit.transform);
						
						game_Controller.SendMessage("HitObject", Get_HitObject());
					}
					
					if(null != Get_HitObject()){
						onMouseDrag = true;
					
						if (downSound && hit.transform.gameObject != null) {
							audio.PlayOneShot(downSound);
						}
						
						targetScreenPos = targetCamera.WorldToScreenPoint (target.position);
						
						// Input.mousePosition equals touchPosition on the press frame, so the
						// offset matches the raycast point.
						oldMousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
						targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
					} else {
						onMouseDrag = false;
					}
					
				} else {
					game_Controller.SendMessage("NULLHitObject");
				}
				
			} else if (Get_HitObject() && Input.GetMouseButtonUp(0)) {
				
				// Sent on the mouse-up frame for the held object, before it is cleared.
				game_Controller.SendMessage("ActionObject", Get_HitObject());
				
				if (upSound)
					audio.PlayOneShot(upSound);
				
				onMouseDrag = false;
				Set_HitObject(null);
				
				if(coolTime > 0) {
					Disable_Touch();
					Invoke("Enable_Touch",coolTime);
				}
			}

			// Runs every frame while held; the clamping and per-axis writes match the touch path
			// above.
			if (Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject(Get_HitObject())) {
				
				Vector3 mousePos = new Vector3 ();
				
				if(dragSlowSpeed >= 1) {
					mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
				} else {
					mousePos.x = oldMousePos.x + (Input.mousePosition.x - oldMousePos.x) * dragSlowSpeed;
					mousePos.y = oldMousePos.y + (Input.mousePosition.y - oldMousePos.y) * dragSlowSpeed;
					mousePos.z = targetScreenPos.z;
				}
				
				Vector3 targetXYZPos;
				targetXYZPos = targetCamera.ScreenToWorldPoint (mousePos) + targetOffset;
				if(scopeMaxX > 0 && targetXYZPos.x > scopeMaxX)
					targetXYZPos.x = scopeMaxX;
				if(scopeMinX > 0 && targetXYZPos.x < scopeMinX)
					targetXYZPos.x = scopeMinX;
					
				if(scopeMaxY > 0 && targetXYZPos.y > scopeMaxY)
					targetXYZPos.y = scopeMaxY;
				if(scopeMinY > 0 && targetXYZPos.y < scopeMinY)
					targetXYZPos.y = scopeMinY;
					
				if(scopeMaxZ > 0 && targetXYZPos.z > scopeMaxZ)
					targetXYZPos.z = scopeMaxZ;
				if(scopeMinZ > 0 && targetXYZPos.z < scopeMinZ)
					targetXYZPos.z = scopeMinZ;
					
				if(freezeDragXaxis == false)
					target.position = target.position = new Vector3(targetXYZPos.x, target.position.y, target.position.z);
				
				if(freezeDragYaxis == false)
					target.position = target.position = new Vector3(target.position.x, targetXYZPos.y, target.position.z);
				
				if(freezeDragZaxis == false)
					target.position = target.position = new Vector3(target.position.x, target.position.y, targetXYZPos.z);

				oldMousePos = new Vector3 (mousePos.x, mousePos.y, mousePos.z);
				
				
				if(dragFeedback)
					game_Controller.SendMessage("DragObject", Get_HitObject());
				
			}
		}
		}
	}
	
	// T/F Touch 오브젝트 무시 여부
	public virtual bool isIgnoreObject(Transform t) {
		// Matching is by GameObject name; a null array ignores nothing.
		if(ignoreTouchObject != null) {
			foreach(GameObject go in ignoreTouchObject) {
				if(go.name == t.gameObject.name){
					return true;
				}
			}
		} else {
			return false;
		}
		return false;
	}
	
	// T/F Drag 오브젝트 무시 여부
	public virtual bool isIgnoreDragObject(Transform t) {
		if(ignoreDragObject != null) {
			foreach(GameObject go in ignoreDragObject) {
				if(go.name == t.gameObject.name){
					return true;
				}
			}
		} else {
			return false;
		}
		return false;
	}
	
	// 터치위치 이펙트 모드 활성화 및 비활성화
	public virtual void EnableTouchPositionFeedbackMode () {
		touchPositionFeedbackMode = true ;
	}
	
	public virtual void DisableTouchPositionFeedbackMode () {
		touchPositionFeedbackMode = false ;
	}	

	
	// 타겟 오브젝트 고정 
	public virtual Transform Get_HitObject() {	
		return target;
	}
	
	public virtual void Set_HitObject(Transform t) {
		// Stores the hit transform itself, not its parent.
		target = t;
	}
	
	// 타겟 카메라 설정
	public virtual void Set_TargetCamera(Camera tc) {	
		// A camera swapped while an object is held does not update the press depth or offset,
		// which are computed only on press.
		targetCamera = tc;
	}
	
	// 버튼 상태 get set		
	public virtual bool Get_TouchEnable () {
		return isTouchEnable;
	}
		
	public virtual void Set_TouchEnable (bool b) {
		isTouchEnable = b ;
	}
	
	public virtual void Enable_Touch () {
		isTouchEnable = true ;
	}	
	
	public virtual void Enable_Touch (float time) {
		// Re-enables touch after time seconds through Invoke.
		Invoke("Enable_Touch",time);
	}	
	
	public virtual void Disable_Touch () {
		isTouchEnable = false ;
	}
	public virtual void Disable_Prefabs()
	{
		this.gameObject.SetActive (false);
	}

	public virtual bool Get_OnMouseDrag() {
		return onMouseDrag;
	}
	
	public virtual void DisableDrag() {
		onMouseDrag = false;
	}	
	
	public virtual void Enable_DragMode () {
		dragMode = true ;
	}	
	
	public virtual void Disable_DragMode () {
		dragMode = false ;
	}	
	
	public virtual bool Get_DragMode () {
		return dragMode;
	}
	
	public virtual void On_freezeDragYaxis () {
		freezeDragYaxis = true;
	}	
	
	public virtual void Off_freezeDragYaxis () {
		freezeDragYaxis = false;
	}	
	
	public virtual void Set_OnlyTouchDragObject(GameObject target) {
		// Null_OnlyTouchDragObject clears only the flag and keeps this reference.
		onlyTouchDragObject = target;
		onlyTouchDrag = true;
	}
	
	public virtual void Null_OnlyTouchDragObject() {
		onlyTouchDrag = false;
	}
	
	void Main () {
	}
	
}
