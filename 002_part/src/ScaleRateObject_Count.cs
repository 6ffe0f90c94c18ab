/*
 * Pulses an object's scale up to scaleRate times its original size and back with a looping iTween,
 * after delayTime seconds, and restores the original scale once EndPlay has counted scaleMaxCount
 * completions. Each trigger restarts the polling coroutine TimeCheck, which starts the pulse when
 * bActionStart is set and then clears it. StartSuccessAction and StartFailAction only arm the
 * pulse when bSuccessAction matches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScaleRateObject_Count : MonoBehaviour {
	public bool bSuccessAction = true;
	
	public float delayTime = 0;
	private bool bActionStart = false;
	
	public float movingTime = 1.5f;
	public GameObject obj_Move;
	
	public float scaleRate = 1f;
	public int scaleMaxCount = 3;
	private int count = 0;
	
	public Vector3 OrgScale = Vector3.zero;
	
	void Start () {
		bActionStart = false;
		if(obj_Move == null)obj_Move = gameObject;
		// OrgScale is taken once here and is the base for every pulse and for the final restore.
		OrgScale = obj_Move.transform.localScale;
	}
	
	public void ResetData(){
		bActionStart = false;
	}
	
	void Update () {
	
	}
	
	IEnumerator TimeCheck(){
		while(true){
			if(bActionStart){
				// The flag is cleared only after the delay and ActionPlay, so the pulse plays once
				// per arming.
				yield return new WaitForSeconds(delayTime);
				ActionPlay();
				bActionStart = false;
			}
			yield return null;
		}
	}
	
	public void StartSuccessAction(){
		if(bSuccessAction)bActionStart = true;
		// The coroutine is restarted even when the flag stays false, and a pending delay from an
		// earlier trigger is discarded.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public void StartFailAction(){
		if(!bSuccessAction)bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public void ActionStart(){
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public void ActionPlay(){
		count = 0;
		// With scaleRate 1.5, an original scale of (2,2,2) ping-pongs to (3,3,3) over movingTime
		// each way.
		iTween.ScaleTo( obj_Move , iTween.Hash("scale",new Vector3(OrgScale.x*scaleRate, OrgScale.y*scaleRate, OrgScale.z*scaleRate),
												"time",movingTime,
												"looptype",iTween.LoopType.pingPong,
												"oncomplete","EndPlay",
												"oncompletetarget",this.gameObject));
	}
	
	public void EndPlay(){
		count++;
		// When count reaches scaleMaxCount (3 by default), a 0.01 s non-looping tween returns the
		// object to OrgScale.
		if(count==scaleMaxCount)iTween.ScaleTo( obj_Move , iTween.Hash("scale",OrgScale,
												"time",0.01f,
												"looptype",iTween.LoopType.none));
	}
	
	public void SetObject(GameObject obj){
		obj_Move = obj;
	}
}
