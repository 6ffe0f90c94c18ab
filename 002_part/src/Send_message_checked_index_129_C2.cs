/*
 * After delayTime, sends string_Message to obj_Target with index as its argument. A polling
 * coroutine waits for the bActionStart flag.
 */
using UnityEngine;
using System.Collections;

public class Send_message_checked_index_129_C2 : MonoBehaviour
{
	public int index;
	
	public float delayTime;
	
	public string string_Message;
	
	public GameObject obj_Target;
	
	private bool bActionStart;
	
	public Send_message_checked_index_129_C2 (){
		string_Message = string.Empty;
	}
	
	public virtual void Start (){
		bActionStart = false;
	}
	
	public virtual IEnumerator TimeCheck (){
		while (true)
		{
			if (bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				ActionPlay();
				bActionStart = false;
			}
			yield return null;
		}
	}
	
	public virtual void ActionStart (){
		bActionStart = true;
		// Stopping and restarting makes a repeated ActionStart begin the delay again; the loop
		// then keeps idling until the next call.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void ActionPlay (){
		obj_Target.SendMessage(string_Message, index, SendMessageOptions.DontRequireReceiver);
	}
	
}
