/*
 * After delayTime, ActionStart tweens target to the orientation of transform_togo over movingTime
 * seconds with iTween. SetObject can swap the object that gets rotated.
 */
using UnityEngine;
using System.Collections;

public class Rotate_object_129_C2 : MonoBehaviour
{
	public GameObject target;
	
	public Transform transform_togo;
	
	public float movingTime;
	
	private bool bActionStart;

	public float delayTime;
	
	public Rotate_object_129_C2 (){
		movingTime = 1;
		bActionStart = true;
	}
	
	public virtual IEnumerator ActionStart (){
		if (!bActionStart)
		{
			yield break;
		}
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}
	
	public virtual void ActionPlay (){
		// transform_togo's world rotation is read as euler angles but applied as the target's
		// local rotation because islocal is set.
		Vector3 rotTo = transform_togo.rotation.eulerAngles;
		iTween.RotateTo(target, iTween.Hash(new object[]{"islocal",true,"x",rotTo.x,"y",rotTo.y,"z",rotTo.z,"time",movingTime}));
	}
	
	public virtual void SetObject ( GameObject  obj  ){
		target = obj;
	}
	
}
