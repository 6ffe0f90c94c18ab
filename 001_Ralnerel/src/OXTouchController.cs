/*
 * Runs a pick with one correct answer. Each mouse press raycasts from the main camera and acts
 * only if the hit object has OXTouchTarget and no half-second cooldown is running. The object
 * named like CurrectTouch hides every candidate and shows the success dialog; any other choice
 * hides just itself and shows the fail dialog. OnGUI meanwhile draws the input icon, tinted yellow
 * and enlarged by a tenth during the cooldown.
 */
using UnityEngine;
using System.Collections;

public class OXTouchController : MonoBehaviour {

	public Texture2D texTouchInput;
	private float screenScale;
	
	private bool isWaitTouch;
	private bool isTouch;
	
	OXTouchTarget touchTarget;
	public OXTouchTarget CurrectTouch;
	public OXTouchTarget[] FailTouch;
	
	public GameObject Dialog_CurrectTouch;
	public GameObject Dialog_FailTouch;
	
	// Use this for initialization
	void Start () {
		WaitStart();
	}
	
	void WaitStart(){
		isWaitTouch = true;
	}
	void WaitStop(){
		isWaitTouch = false;
	}
	
	void OnGUI(){
		if(isWaitTouch){
			screenScale = Global.GetScreenScaleUI();
					
			if(isTouch){
				GUI.color = Color.yellow;
				Global.DrawInputIcon(texTouchInput,screenScale*1.1f);
			}else{
				
				Global.DrawInputIcon(texTouchInput,screenScale);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			touchTarget = GetTouchObject();
			if(touchTarget != null && !isTouch){
				StartCoroutine("delayAfterReleaseAnim");
				// Matching is by GameObject name, so a wrong choice with the same name as the
				// correct one counts as correct.
				if(touchTarget.gameObject.name.Equals(CurrectTouch.gameObject.name)){
					CurrectTouch.gameObject.SetActive(false);
					for(int i=0; i<FailTouch.Length; i++){
						FailTouch[i].gameObject.SetActive(false);
					}
					if(Dialog_CurrectTouch != null){
						Dialog_CurrectTouch.SetActive(true);
					}
					
				}else{
					touchTarget.gameObject.SetActive(false);
					Dialog_FailTouch.SetActive(true);
				}
			}
		}
	}
	
	IEnumerator delayAfterReleaseAnim(){
		isTouch = true;
		yield return new WaitForSeconds(0.5f);
		isTouch = false;
	}
	
	OXTouchTarget GetTouchObject(){
		RaycastHit hit;
        OXTouchTarget returnObject = null;
        Ray ray = Camera.main.camera.ScreenPointToRay (Input.mousePosition);
           
        if (Physics.Raycast (ray.origin,ray.direction*10, out hit)){
			returnObject = hit.collider.gameObject.GetComponent<OXTouchTarget>();
        }
           
        return returnObject;
	}
}
