/*
 * Runs a tap-the-right-flower mini game: a left click whose ray hits a collider within 20 units is
 * matched by the hit object's name. The pink flower shows the success reaction and effect, hides
 * the touch hint and sets isSuccessTouch, which blocks later clicks and stops the idle check. The
 * white, yellow and blue flowers each spawn a failure effect at a fixed point and play one random
 * failure reaction; other objects only restart the idle timer. After 10 seconds without a hitting
 * click, timeCHK plays a random failure reaction and shows the touch hint.
 */
using UnityEngine;

[System.Serializable]
public class MiniGamePritevioControl : MonoBehaviour {
	
	//====================================================================
	
	public GameObject SuccessReaction;
	public GameObject pritevioEffect;
	public GameObject touchEffect;
	public GameObject[] FailureReaction;
	public GameObject FailureReactionEffect;

	//====================================================================
	
	public float oldTime = 0;
	public bool isSuccessTouch = false;
		
	//====================================================================
	
	void Start () {
		oldTime = Time.time;
	}
	
	void Update () {
		RaycastHit hitObj = new RaycastHit();
		GameObject clickObj = null;
			
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// The isSuccessTouch check stops any further click handling once the pink flower has been
		// found.
		if( Input.GetMouseButtonDown(0) && Physics.Raycast( ray, out hitObj, 20 ) && !isSuccessTouch){ 
			if (Time.timeScale == 0)
				return;
			oldTime = Time.time;
			
			clickObj = hitObj.transform.gameObject;
			
			GameObject FlyingObj = null;
			
			// Names not listed here get no reaction, yet the timer reset above has already
			// happened.
			switch (clickObj.name)
			{
				case "pinkflower_prefab":
					SuccessReaction.active = true;
					pritevioEffect.active = true;
					touchEffect.active = false;
					isSuccessTouch = true;
					break;
				
				case "whiteflower_grass":
					FlyingObj = (GameObject)GameObject.Instantiate(FailureReactionEffect, new Vector3(-15.43f, 3.15f, -19.5f), Quaternion.identity);
					FlyingObj.SetActive(true);
					
					// Random.Range with int arguments excludes the upper bound, so i is always a
					// valid index of a non-empty FailureReaction array.
					int i = Random.Range(0,FailureReaction.Length);
					FailureReaction[i].active = true;
					break;
					
				case "yellowflower_grass":
					FlyingObj = (GameObject)GameObject.Instantiate(FailureReactionEffect, new Vector3(-16.25f, 2.73f, -20.235f), Quaternion.identity);
					FlyingObj.SetActive(true);
					
					i = Random.Range(0,FailureReaction.Length);
					FailureReaction[i].active = true;
					break;
					
				case "blueflower_grass":
					FlyingObj = (GameObject)GameObject.Instantiate(FailureReactionEffect, new Vector3(-16.3f, 3.15f, -19.5f), Quaternion.identity);
					FlyingObj.SetActive(true);
					
					i = Random.Range(0,FailureReaction.Length);
					FailureReaction[i].active = true;
					break;
			}
		}
		
		if (this.active && !isSuccessTouch)
			timeCHK();
	}
	
	public void timeCHK() {
		// For example, a last hitting click at t = 4 s brings the hint at t = 14 s, and the timer
		// then restarts.
		if(oldTime + 10 <= Time.time){
			int i = Random.Range(0,FailureReaction.Length);
			FailureReaction[i].active = true;
			touchEffect.active = true;
			oldTime = Time.time;
		}
	}

}
