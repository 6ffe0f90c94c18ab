/*
 * Runs a tap-the-right-object mini game: each frame, a left click whose ray hits a collider within
 * 20 units is matched by the hit object's name. Hitting the apple tree shows the success reaction
 * and boots effect and switches this off; the birds and the acorn and banana trees spawn a failure
 * effect at fixed points. Any hit other than the apple tree plays one random failure reaction.
 * While unsolved, timeCHK plays a random failure reaction and the touch hint after each 10 seconds
 * without a hitting click.
 */
using UnityEngine;

[System.Serializable]
public class MiniGameBootsControl : MonoBehaviour {
	
	//====================================================================
	
	public GameObject SuccessReaction;
	public GameObject bootsEffect;
	public GameObject touchEffect;
	public GameObject[] FailureReaction;
	public GameObject FailureReactionEffect;
	
	public GameObject birdsObject;
	public GameObject acornTreeObject;
	public GameObject bananaTreeObject;
	
	//====================================================================
	
	public float oldTime = 0;
	public bool isSuccessTouch = false;
	/// <summary>
	/// Lets the bird object be switched on only by the first FlyBirds hit; later hits still spawn
	/// the effect and a failure reaction.
	/// </summary>
	public uint FlyBirdsCounter = 0u;
	
	//====================================================================
	
	void Start () {
		oldTime = Time.time;
	}
	
	void Update () {
		RaycastHit hitObj = new RaycastHit();
		GameObject clickObj = null;

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if( Input.GetMouseButtonDown(0) && Physics.Raycast( ray, out hitObj, 20 )){ 
			// Clicks are ignored while time is paused; returning here also skips the idle check
			// for that frame.
			if (Time.timeScale == 0)
				return;
			// Every click that hits something restarts the 10-second idle timer.
			oldTime = Time.time;
			
			clickObj = hitObj.transform.gameObject;
			GameObject FlyingObj = null;
			
			switch (clickObj.name)
			{
				case "Appletree_prefab":
					SuccessReaction.active = true;
					bootsEffect.active = true;
					touchEffect.active = false;
					isSuccessTouch = true;
					this.active = false;
					break;
				
				case "FlyBirds":
					if (FlyBirdsCounter == 0)
					{
						FlyBirdsCounter++;
						birdsObject.active = true;
					}
					FlyingObj = (GameObject)GameObject.Instantiate(FailureReactionEffect, new Vector3(-8.965f, 3.58f, -21), Quaternion.identity);
					FlyingObj.SetActive(true);
					break;
					
				case "acorntree_prefab":
					acornTreeObject.gameObject.GetComponent<Animator>().SetBool ("playDrop", true);
					
					FlyingObj = (GameObject)GameObject.Instantiate(FailureReactionEffect, new Vector3(-8.825f, 2.9f, -21), Quaternion.identity);
					FlyingObj.SetActive(true);
					break;
					
				case "bananatree_prefab":
					bananaTreeObject.gameObject.GetComponent<Animator>().SetBool ("playDrop", true);
					
					FlyingObj = (GameObject)GameObject.Instantiate(FailureReactionEffect, new Vector3(-9.95f, 2.98f, -21), Quaternion.identity);
					FlyingObj.SetActive(true);
					break;

			}
			
			// Covers every hit object that is not the apple tree, including names the switch does
			// not list.
			if (clickObj.name != "Appletree_prefab")
			{
				int i = Random.Range(0,FailureReaction.Length);
				FailureReaction[i].active = true;
			}
		}
		
		if (this.active && !isSuccessTouch)
			timeCHK();

	}
	
	public void timeCHK() {
		// With the last hitting click at t = 3 s, the hint fires once t reaches 13 s, then the
		// timer restarts from that moment.
		if(oldTime + 10 <= Time.time){
			int i = Random.Range(0,FailureReaction.Length);
			FailureReaction[i].active = true;
			touchEffect.active = true;
			oldTime = Time.time;
		}
	}

}
