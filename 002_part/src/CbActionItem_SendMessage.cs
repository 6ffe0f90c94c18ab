/*
 * Sends one named message to a single target object a set delay after a trigger.
 * StartSuccessAction or StartFailAction arms the timer according to bSuccessAction, and
 * ActionStart always arms it. TimeCheck polls the flag each frame, waits delayTime, sends once and
 * clears the flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbActionItem_SendMessage : MonoBehaviour
{
	public bool bSuccessAction;
	
	public float delayTime;
	
	bool bActionStart;
	
	public string string_Message;
	
	public GameObject obj_Target;
	
	public CbActionItem_SendMessage()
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
        // DontRequireReceiver means no error is raised when no component on the target has a
        // method with this name; the message is then simply lost.
        obj_Target.SendMessage(string_Message, SendMessageOptions.DontRequireReceiver);
	}
}
