/*
 * Lets the player pick one object by tapping or clicking it, with the pick taken on release. A
 * pick on a fail object triggers the fail action, locks every choice for failWaitDelayTime, then
 * unlocks them for another try. A pick on a success object triggers the success action and leaves
 * every choice locked. Locking turns the colliders off, which also stops raycasts from hitting
 * them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controller_SelectForkLoad : MonoBehaviour
{
	public GameObject[] successCheckItem;
	public GameObject[] failCheckItem;
	
	public GameObject successActionItem;
	public GameObject failActionItem;
	
	public float failWaitDelayTime = 1f;
	
	private Camera cam;
	private Ray ray;
	private RaycastHit hit;
	
	// Use this for initialization
	public virtual void  Start (){
		cam = Camera.main;	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android
		) {
			if(Input.touchCount > 0) {
				if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) {
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit, 100)) {
						if(Time.timeScale == 0) return;
						// Runs as a coroutine so the fail delay does not block Update.
						StartCoroutine(CheckProcess(hit));								
					}
				}
			}
		}
		else {
			if(Input.GetMouseButtonUp(0)) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100)) {
					if(Time.timeScale == 0) return;
					StartCoroutine(CheckProcess(hit));	
				}
			}
		}
	}
	
	//-----------------------------------------------
	public virtual IEnumerator  CheckProcess ( RaycastHit hit  ){
		var bFailCheck = false;		
		for(var i=0; i<failCheckItem.Length; i++) {
			if(failCheckItem[i] == hit.transform.gameObject) {
				failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				EnableCheckItem(false);
				bFailCheck = true;
			}
		}
		
		// Runs after the fail loop, so an object listed in both arrays triggers both actions and
		// then, through yield break, stays locked.
		for(var i=0; i<successCheckItem.Length; i++) {
			if(successCheckItem[i] == hit.transform.gameObject) {
				successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				EnableCheckItem(false);
				yield break;
			}
		}
		
		// Only reached when no success object was hit.
		if(bFailCheck) {
			yield return new WaitForSeconds(failWaitDelayTime);
			EnableCheckItem(true);
		}
		
	}
	
	public virtual void  EnableCheckItem ( bool enable  ){
		for(int i=0; i<failCheckItem.Length; i++)
			failCheckItem[i].collider.enabled = enable;
		
		for(int i=0; i<successCheckItem.Length; i++)
			successCheckItem[i].collider.enabled = enable;
	}
	
	public virtual void  Main (){}
}
