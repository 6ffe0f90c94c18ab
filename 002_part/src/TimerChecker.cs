/*
 * Repeatedly broadcasts ActionStart to waitingActionItem while enabled: wait delayTime, broadcast,
 * wait actionTime, then repeat. With delayTime 2 and actionTime 3, broadcasts happen 2, 7 and 12
 * seconds after enabling.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class TimerChecker : MonoBehaviour 
{
	public float delayTime;
	public float actionTime;
	
	public GameObject waitingActionItem;

	private bool bActionStart = true;

	public virtual void OnEnable()
	{
		SetTimeInit();
	}
	
	public virtual void OnDisable()
	{
		bActionStart = false;
		
		StopCoroutine("TimeCheck");
	}

	public virtual IEnumerator TimeCheck()
	{
		while (true)
		{
			if (bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				
				StartCoroutine(ActionPlay());
				
				bActionStart = false;
			}
				
			yield return null;
		}
	}
	
	public virtual IEnumerator ActionPlay()
	{
		waitingActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(actionTime);
		
		bActionStart = true;
		
		yield return null;
	}
	
	public virtual void SetTimeInit()
	{
    	StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
		
		// The new coroutine's first pass runs before this line, so the wait begins on the next
		// frame.
		bActionStart = true;
	}
}
