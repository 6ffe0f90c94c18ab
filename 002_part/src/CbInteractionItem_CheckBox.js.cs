/*
 * Lets the player clear a set of target objects by touching or dragging over them, or by holding
 * the mouse on desktop, and when all are cleared shows a success object after a delay and hides
 * itself. Update raycasts while time is running and passes hits to CheckProcess, which hides and
 * counts matching targets. Reaching the full count starts TimeCheck, which waits delayTime and
 * then calls ActionPlay. ResetData shows the targets again and zeroes the count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbInteractionItem_CheckBox : MonoBehaviour
{
	public Camera cam;
	public GameObject[] checkCollisionItems;
	public GameObject SuccessActionItem;
	/// <summary>
	/// Counts the targets hidden so far; it equals checkCollisionItems.Length once all are cleared.
	/// </summary>
	private int count_CheckItem = 0;
	
	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;
	public float delayTime = 0.5f;
	private bool bActionStart = false;
	
	// Use this for initialization
	public virtual void  Start (){
		if(!cam)
			cam = Camera.main;
		if(!cam)
			Debug.LogError("Can't find camera tagged MainCamera");
		else
			camTransform = cam.transform;
	}
	
	/// <summary>
	/// Does not clear bActionStart, so a success that is already pending still plays.
	/// </summary>
	public virtual void  ResetData (){
		count_CheckItem = 0;
		for(int i=0; i<checkCollisionItems.Length; i++)
			checkCollisionItems[i].SetActive(true);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android
		) {
			if(Input.touchCount > 0) {
				if(Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved) {
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit, 100)) {
						if(Time.timeScale == 0) return;
						CheckProcess(hit);								
					}
				}
			}
		}
		else {
			if(Input.GetMouseButton(0)) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100)) {
					if(Time.timeScale == 0) return;
					CheckProcess(hit);	
				}
			}
		}
	}
	
	public virtual IEnumerator  TimeCheck (){
		while(true) {
			if(bActionStart) {
				yield return new WaitForSeconds(delayTime);
				
				ActionPlay();
				bActionStart = false;
			}
			yield return null;
		}
	}
	
	//----------------------------------------------
	public virtual void  CheckProcess ( RaycastHit hit  ){
		for(int i=0; i<checkCollisionItems.Length; i++) {
			// Only active targets count, so each target adds one at most once until ResetData
			// runs.
			if(checkCollisionItems[i].activeSelf && hit.transform.gameObject == checkCollisionItems[i]) {
				checkCollisionItems[i].SetActive(false);
				
				count_CheckItem ++;
			}
		}
		
		// bActionStart keeps the success from being scheduled again while the delay is running.
		if(count_CheckItem == checkCollisionItems.Length && !bActionStart)
			ActionStart();
	}
	
	public virtual void  ActionStart (){
		bActionStart = true;
		
		// Stopping by name before starting means only one TimeCheck loop runs.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionPlay (){
		SuccessActionItem.SetActive(true);
		
		SuccessActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
		gameObject.SetActive(false);
	}
	
	public virtual void  Main (){}
}
