/*
 * Lets the pointer pick an object with a camera raycast and drag it, and reports picks, misses,
 * releases and optional drag steps to game_Controller by SendMessage. Update calls TouchListener
 * while touch is enabled. A press stores the parent of the hit transform in target. A release
 * sends ActionObject, clears target and can start a cooldown. While an object is held, only X and
 * Z are written: with dragSlowSpeed at 1 or more, the pointer's screen Y is mapped onto the line
 * between minZaxis and maxZaxis, and the frame-to-frame change of that mapping is added.
 */
using UnityEngine;

[System.Serializable]
public class Touch_Controller_235C3_01 : MonoBehaviour
{
	RaycastHit hit = new RaycastHit();
	GameObject hitGameObject;
	Ray ray;
	Transform target;
	
	/// <summary>
	/// targetScreenPos.z keeps the target's camera depth at press time, so later screen-to-world
	/// conversions land at that depth; targetOffset keeps the grab point under the pointer instead
	/// of snapping the pivot to it.
	/// </summary>
	Vector3 targetScreenPos;
	Vector3 targetOffset;
		
	bool onMouseDrag = false;
	/// <summary>
	/// Pointer point used on the previous frame, the base for smoothing when dragSlowSpeed is below
	/// 1.
	/// </summary>
	Vector3 oldMousePos = Vector3.zero;
	
	public GameObject game_Controller;
	
	public bool isTouchEnable = true;
	public bool dragMode = true;
	public bool dragFeedback = false;
	public Camera targetCamera;
	
	public float raycastDistance = 50.0f;
	public float dragSlowSpeed = 1.0f;
		
	public AudioClip downSound;
	public AudioClip upSound;
	public GameObject dragSound;
	
	/// <summary>
	/// Seconds touch stays off after each release; 0 or less means no cooldown.
	/// </summary>
	public float coolTime = 0;
	/// <summary>
	/// Entries in these arrays are matched by GameObject name, not by reference.
	/// </summary>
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
	/// Each bound applies only when it is above zero, so 0 or a negative value leaves that side of
	/// the axis unclamped.
	/// </summary>
	public float scopeMinX = 0;	
	public float scopeMaxY = 0;
	public float scopeMinY = 0;	
	public float scopeMaxZ = 0;
	public float scopeMinZ = 0;
	
	/// <summary>
	/// Set by SetScopeMinX so that only the first positive minimum is kept.
	/// </summary>
	public bool isSetScopeMinX = false;
	/**
	 * Z 축 이동
	 */
	public Transform minZaxis;
	public Transform maxZaxis;

    /// <summary>
    /// Screen positions of minZaxis and maxZaxis, computed once in Start; only their y components
    /// are used, as the ends of the pointer range in RatioYposition.
    /// </summary>
    Vector3 screenMinZ;
	Vector3 screenMaxZ;

	/// <summary>
	/// The isSetOld flags make the first drag frame give a zero delta; release resets all of these
	/// values.
	/// </summary>
	float zPosition;
	float oldzPosition;
	bool isSetOldzPosition = false;

	float xPosition;
	float oldxPosition;
	bool isSetOldxPosition = false;

	
	
	void Start () {
		target = null;	
		
		// Start reads targetCamera, minZaxis and maxZaxis, so all three must be assigned before
		// the component starts.
		screenMinZ = targetCamera.WorldToScreenPoint(minZaxis.position);
		screenMaxZ = targetCamera.WorldToScreenPoint(maxZaxis.position);
	}
	
	
	void Update () {
		if(Get_TouchEnable())
			TouchListener();

		// Keeps the dragSound object active exactly while a drag is in progress.
		if (dragSound != null) {
			if(!dragSound.activeSelf && onMouseDrag == true)
				dragSound.SetActive(true);
			if(dragSound.activeSelf && !onMouseDrag)
				dragSound.SetActive(false);
		}
	}
	

	public virtual void TouchListener () {
		
		
		// A press is handled only when nothing is held.
		if (null == Get_HitObject() && Input.GetMouseButtonDown(0)) {
			ray = targetCamera.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, raycastDistance)) {
				// “south”라는 이름 을 가진 오브젝트 사용하지 않음	
				
				GameObject obj = hit.transform.gameObject;
				// A hit on this collider is dropped without selecting anything or notifying
				// game_Controller.
				if (obj.name == "southpole_collider")
					return;
					
				// With onlyTouchDrag set, a hit on any other object ends the frame early, drag
				// included.
				if(onlyTouchDrag == true && onlyTouchDragObject.gameObject != hit.transform.gameObject) {
					return;
				}
				
				// Set_HitObject stores hit.transform.parent, so the parent is what gets dragged
				// and reported; for a root object that is null.
				if (hit.transform)
					Set_HitObject(hit.transform);
				
				// HitObject is sent before the ignore check, so game_Controller is also told about
				// ignored objects.
				game_Controller.SendMessage("HitObject", Get_HitObject());
				
				// An ignored object stays in target but starts no drag; on button up it is still
				// released and reported through ActionObject.
				if(null != Get_HitObject() && !isIgnoreObject(Get_HitObject())){
					onMouseDrag = true;
				
					if (downSound) {
						GameObject checkObj = hit.transform.gameObject;
						// 체크버튼 해제 시 소리 pass
						if(checkObj.name != "check_Button")
							audio.PlayOneShot(downSound);
					}
					
					targetScreenPos = targetCamera.WorldToScreenPoint (target.position);
					
					oldMousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
					// Example: a target at x 2 with the pointer unprojected to x 1.5 gives an
					// offset of 0.5, and later conversions add it back.
					targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
				} else {
					onMouseDrag = false;
				}
				
			} else {
				game_Controller.SendMessage("NULLHitObject");
			}
			
		} else if (Get_HitObject() && Input.GetMouseButtonUp(0)) {
			
			game_Controller.SendMessage("ActionObject", Get_HitObject());
			
			if (upSound)
				audio.PlayOneShot(upSound);
			
			onMouseDrag = false;
			Set_HitObject(null);
			
			// Without these resets the next drag would begin with a Z/X delta carried over from
			// where the previous drag's mapping ended.
			isSetOldzPosition = false;
			oldzPosition = 0;
			zPosition = 0;
						
			isSetOldxPosition = false;
			xPosition = 0;
			oldxPosition = 0;
			
			// While touch is off, Update skips TouchListener entirely, so presses in the cooldown
			// are lost.
			if(coolTime > 0) {
				Disable_Touch();
				Invoke("Enable_Touch",coolTime);
			}
		}
		
		
		// Runs on every frame while the object is held, the press frame included.
		if (Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject(Get_HitObject())) {
			
			Vector3 mousePos = new Vector3 ();
			float ratio = 0;
			float ratioZpos = 0;
			float ratioXpos = 0;
			float z = 0;
			float x = 0;
			
			// Example: screenMinZ.y 100 and screenMaxZ.y 500 with the pointer at y 300 give ratio
			// 0.5; with minZaxis z 0 and maxZaxis z 10, zPosition is 5, and a move to y 340 gives
			// 6, so z adds 1.
			if(dragSlowSpeed >= 1) {
				mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
				ratio = RatioYposition(mousePos.y);
				
				oldzPosition = zPosition;
				zPosition = RatioZposition(ratio);
				
				xPosition = RatioXposition(ratio);

				if(isSetOldzPosition == false) {
					oldzPosition = zPosition;
					isSetOldzPosition = true;
				}
				
				if(isSetOldxPosition == false) {
					oldxPosition = xPosition;
					isSetOldxPosition = true;
				}
				
				z = zPosition - oldzPosition;
				x = xPosition - oldxPosition;
			} else {
				// Smoothing moves a dragSlowSpeed fraction toward the pointer, e.g. 0.5 from 100
				// toward 200 gives 150; x and z stay 0 on this path, so Z is not moved.
				mousePos.x = oldMousePos.x + (Input.mousePosition.x - oldMousePos.x) * dragSlowSpeed;
				mousePos.y = oldMousePos.y + (Input.mousePosition.y - oldMousePos.y) * dragSlowSpeed;
				mousePos.z = targetScreenPos.z;
			}
			
			
			Vector3 targetXYZPos;
			
			// Converting at the press depth and adding targetOffset gives the world point that
			// keeps the grab point under the pointer.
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
			
			
				
			// Y is never written, so the target keeps its height; X and Z each have their own
			// freeze flag.
			if(freezeDragXaxis == false)
				target.position = target.position = new Vector3(targetXYZPos.x + x, target.position.y, target.position.z);
	
			if(freezeDragZaxis == false)
				target.position = target.position = new Vector3(target.position.x, target.position.y, target.position.z + z);
			
			oldMousePos = new Vector3 (mousePos.x, mousePos.y, mousePos.z);
			
			
			if(dragFeedback)
				game_Controller.SendMessage("DragObject", Get_HitObject());
			
		}
		
	
	}
	
	
	// Z축 이동
	public virtual float RatioYposition(float f) {
		// Gives 0 at the min marker's screen Y and 1 at the max marker's; values outside that
		// range are clamped by Mathf.Lerp in the two methods below.
		return (f - screenMinZ.y) / (screenMaxZ.y - screenMinZ.y);
	}
	
	public virtual float RatioZposition(float f) {
		return Mathf.Lerp(minZaxis.position.z, maxZaxis.position.z, f);
	}
	
	public virtual float RatioXposition(float f) {
		return Mathf.Lerp(minZaxis.position.x, maxZaxis.position.x, f);
	}
	
	
	// 오브젝트 터치 무효화
	public virtual void IgnoreObject() {
		// Drops the held object without sending ActionObject; onMouseDrag is left unchanged.
		Set_HitObject(null);
	} 
	
	// scopeMinX 값 변경
	public virtual void SetScopeMinX(float f) {
		
		// Only the first positive value is kept: SetScopeMinX(3) then SetScopeMinX(5) keeps 3, and
		// SetScopeMinX(0) clears it so the next positive value is taken.
		if(isSetScopeMinX == false && f > 0) {
			scopeMinX = f;
			isSetScopeMinX = true;
		} else if (f <= 0) {
			scopeMinX = 0;
			isSetScopeMinX = false;
		}
		

	}
	
	// T/F Touch 오브젝트 무시 여부
	public virtual bool isIgnoreObject(Transform t) {
		// Any object whose name matches an entry counts as ignored; a null array ignores nothing.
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

	
	
	// 타겟 오브젝트 고정 
	public virtual Transform Get_HitObject() {	
		return target;
	}
	
	public virtual void Set_HitObject(Transform t) {
		if(t != null)
			target = t.parent;
		else
			target = t;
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
	
	/// <summary>
	/// Re-enables touch after time seconds through Invoke on this component.
	/// </summary>
	public virtual void Enable_Touch (float time) {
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
	
	/// <summary>
	/// Null_OnlyTouchDragObject clears only the flag and keeps this reference.
	/// </summary>
	public virtual void Set_OnlyTouchDragObject(GameObject target) {
		onlyTouchDragObject = target;
		onlyTouchDrag = true;
	}
	
	public virtual void Null_OnlyTouchDragObject() {
		onlyTouchDrag = false;
	}
	
	void Main () {
	}
	
}
