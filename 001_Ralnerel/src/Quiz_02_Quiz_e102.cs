/*
 * Plays a repeating hop on the target object. Every 2.7 seconds it drops to y -201 over 0.35 s,
 * then returns to the y it had at Start.
 */
using UnityEngine;

public class Quiz_02_Quiz_e102 : MonoBehaviour {
	public GameObject target;
	
	private float targetY;
	
	void Start () {
		targetY = target.transform.position.y;
	}
	
	void Update () {
	
	}
	
	public void LoopJumpAnimation(string s){
		switch(s){
			// The guard keeps a repeated "true" from stacking a second repeating schedule.
			case "true": if(!IsInvoking("Jump")) InvokeRepeating("Jump", 0f, 2.7f); break;
			case "false": if(IsInvoking("Jump")) CancelInvoke("Jump"); break;
		}
	}

	private void Jump () {
		iTween.MoveTo(target.gameObject, iTween.Hash("y", -201f, "time", 0.35f, "easetype", "easeOutQuad"));
		iTween.MoveTo(target.gameObject, iTween.Hash("y", targetY, "time", 0.35f, "delay", 0.35f, "easetype", "easeInQuad"));
	}
}
