/*
 * Sets a target's Rigidbody gravity and kinematic flags a set delay after ActionStart. Unlike the
 * other action items, this one has no success or fail triggers and no reset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbActionItem_SetGravity : MonoBehaviour
{
	public GameObject obj_Target;
	
	public float delayTime;
	
	public bool bUseGravity;
	public bool bIsKinematic;
	
	bool bActionStart;
	public CbActionItem_SetGravity() {
		bUseGravity = true;
	}
	public virtual void  ActionStart (){
		bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual IEnumerator TimeCheck (){
		while(true)
		{
			if(bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				
				ActionPlay();
				bActionStart = false;
			}

			yield return null;
		}
	}
	
	public virtual void  ActionPlay (){
		// Uses the target's rigidbody shortcut property, so obj_Target must carry a Rigidbody.
		obj_Target.rigidbody.useGravity = bUseGravity;
		obj_Target.rigidbody.isKinematic = bIsKinematic;
	}
}
