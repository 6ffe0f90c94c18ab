/*
 * Sends a named message to a list of objects a set delay after a trigger. ActionPlay picks one
 * random object, the object at index, or every object. StartSuccessAction or StartFailAction arms
 * the timer according to bSuccessAction, and ActionStart always arms it. SetIndex lets other code
 * choose the target used in index mode.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbActionItem_SendMessageMutiObj : MonoBehaviour
{
	public bool bSuccessAction;
	
	public bool bRandomMode;
	
	public float delayTime;
	
	bool bActionStart;
	
	public string string_Message;
	
	public GameObject[] obj_Targets;
	
	public bool bIndexMode;
	
	public int index;
	
	public CbActionItem_SendMessageMutiObj()
	{
		bSuccessAction = true;
		
		string_Message = string.Empty;
	}
	public virtual void  Start (){
		bActionStart = false;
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
	
    public virtual void StartSuccessAction() {
		Debug.Log("StartSuccessAction");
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
        // Random mode takes priority over index mode when both flags are set.
        if(bRandomMode) {
			// The integer form of Random.Range excludes the upper bound, so with three targets it
			// returns 0, 1 or 2.
			int randValue = Random.Range(0, obj_Targets.Length);
            obj_Targets[randValue].SendMessage(string_Message, SendMessageOptions.DontRequireReceiver);
		}
		else if(bIndexMode)	
		{
			// index must lie within obj_Targets; its value is read when the message is sent, so a
			// later SetIndex call still takes effect during the wait.
			obj_Targets[index].SendMessage(string_Message, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// With neither mode set, every target receives the message in array order.
			foreach(GameObject _obj in obj_Targets) {
				_obj.SendMessage(string_Message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

    public virtual void SetIndex(int inputIndex) {
		index = inputIndex;
	}
}
