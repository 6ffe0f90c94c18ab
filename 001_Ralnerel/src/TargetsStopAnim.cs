/*
 * On touch release, switches the touched object's Animator off or on, pausing or resuming its
 * animation.
 */
using UnityEngine;

public class TargetsStopAnim : myTouchController {
	
	//开启或暂停动画
	
	public override void touchRelease (GameObject touchTarget)
	{
		Debug.Log ("release");
		Animator anim = touchTarget.GetComponent<Animator>();
		
		if(anim.enabled)		
			anim.enabled = false;
		else
			anim.enabled = true;	
		
	}
}
