/*
 * Scales an object to a uniform size over movingTime seconds, a set delay after a trigger.
 * StartSuccessAction or StartFailAction arms the timer according to bSuccessAction, and
 * ActionStart always arms it. TimeCheck runs the scale once per arming.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbActionItem_ScaleObject : MonoBehaviour
{
	public bool bSuccessAction;
	
	public float delayTime;
	
	bool bActionStart;
	
	public float movingTime;
	
	public GameObject obj_Move;
	
	public float scale;
	public CbActionItem_ScaleObject()
	{
		bSuccessAction = true;
		
		movingTime = 1.5f;
		
		scale = 1;
	}
	public virtual void  Start (){
		bActionStart = false;
		
		// Falls back to this component's own object when none was assigned.
		if(obj_Move == null)
			obj_Move = gameObject;
	}
	 public virtual void ResetData (){
		bActionStart = false;
	}
	public virtual void  Update (){
		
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
	 public virtual void StartSuccessAction (){
		if(bSuccessAction)
			bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  StartFailAction (){
		if(!bSuccessAction)
			bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionStart (){
		bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionPlay (){
		// ScaleTo sets an absolute size, not a multiple of the current one: scale 2 gives (2, 2,
		// 2) whatever the object's size was before. No easetype is given, so iTween's default
		// easing applies.
		iTween.ScaleTo(obj_Move, iTween.Hash("scale", new Vector3(scale, scale, scale), "time", movingTime));
	}

	public virtual void  SetObject (GameObject obj){
		obj_Move = obj;
	}
}
