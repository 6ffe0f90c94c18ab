/*
 * Waits delayTime seconds after ActionStart and then deactivates target; SetObject lets another
 * component choose which object is hidden.
 */
using UnityEngine;
using System.Collections;

public class Disable_variable_object_129_C2 : MonoBehaviour
{
	public GameObject target;
	
	public float delayTime;
	
	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
	}
	
	public virtual void ActionPlay (){
		target.SetActive(false);
	}
	
	public virtual void SetObject ( GameObject  obj  ){
		target = obj;
	}
	
}
