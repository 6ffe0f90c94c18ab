/*
 * After delayTime, ActionStart makes childObj a child of parentObj. Assigning transform.parent
 * keeps childObj's world position.
 */
using UnityEngine;
using System.Collections;

public class SetObjectParent : MonoBehaviour
{
	
	public float delayTime;
	
	public GameObject childObj;
	
	public GameObject parentObj;
	
	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}
	
	public virtual void ActionPlay (){
		childObj.gameObject.transform.parent = (parentObj.gameObject.transform);
	}
	
}
