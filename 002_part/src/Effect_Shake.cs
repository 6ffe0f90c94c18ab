/*
 * Swings obj_Target back and forth about y in repeated bursts. After startDelayTime, it waits
 * delayTime, then makes totalCount*2+1 half-swings spaced speed seconds apart, returns to its
 * start angle, and waits again. OnEnable resets the state and restarts the loop, and OnDisable
 * stops it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Effect_Shake : MonoBehaviour {
	
	public GameObject 	obj_Target;
	public float 		speed = 0.5f;
	public float 		rotation = 0.0f;
	public float		delayTime = 2.0f;
	public int 			totalCount = 10;
	public float		startDelayTime = 0;	
	
	bool bSpeedCheck = false;
	bool bDelayTime = true;
	bool bStartAction = true;
	
	int count = 0;
		
	public void OnEnable () {
		bStartAction = true;
		bDelayTime = true;
		bSpeedCheck = false;
		count = 0;
		
		// On the first enable, both OnEnable and Start run. Stopping by name before starting keeps
		// a single loop.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
		
		Debug.Log("awake");
	}
	
	public void OnDisable () {
		StopCoroutine("TimeCheck");
	}
	
	public void Start () {		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
		
		// Doubled only in Start, so re-enabling the object does not double it again; see the swing
		// arithmetic used in UpdateMotion.
		totalCount *= 2;
	}

	public void Update () {	
	}
	
	public void UpdateMotion () {		
		if(!bSpeedCheck || bDelayTime) return;
		
		if(count == 0) obj_Target.transform.Rotate(0,-rotation,0);
		else if(count%2 == 0) obj_Target.transform.Rotate(0,-rotation*2,0);
		else obj_Target.transform.Rotate(0,rotation*2,0);
		
		// The final count is even, leaving a net -rotation, so +rotation returns the target to its
		// start angle.
		if ( totalCount <= count ) {
			obj_Target.transform.Rotate(0,rotation,0);	
			count = -1;
			bDelayTime = true;
		}
		
		count++;
	}
		
	public IEnumerator TimeCheck() {
		while(true) {			
			// The start delay applies once per enable.
			if(bStartAction) {	
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;
			}
			else {
				if(!bDelayTime) {
					yield return new WaitForSeconds(speed);
					bSpeedCheck = true;
					UpdateMotion();
				}
				else {
					yield return new WaitForSeconds(delayTime);
					// Unlike the leading variant, no target is chosen: the next burst starts right
					// after the delay.
					bDelayTime = false;		
				}
			}
			
			yield return null;
		}
	}
}
