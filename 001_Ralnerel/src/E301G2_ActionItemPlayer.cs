/*
 * Receives game events by message name and relays each as an "ActionStart" message to one assigned
 * object; a success first forwards the index last given to SetIndex. Once TimerStart arms it, a
 * countdown from waitDelayTime fires the wait object, refills itself and fires again every period.
 * TimerStop disarms the countdown and refills it.
 */
using UnityEngine;

public class E301G2_ActionItemPlayer : MonoBehaviour
{
	public GameObject startActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;
	
	public float waitDelayTime;
	
	int selectIndex;
	
	float limitTime;
	bool bTimerStart;
	
	void Start()
	{
		TimerReset();
	}
	
	void Update()
	{
		if(bTimerStart)
		{
			limitTime -= Time.deltaTime;
			if(limitTime < 0)
			{
				TimerReset();
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void GameStart()
	{
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void GameEnd()
	{
		endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void SetSuccessStep()
	{
		successActionItem.SendMessage("SetIndex", selectIndex, SendMessageOptions.DontRequireReceiver);
		successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void SetFailStep()
	{
		failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void TimerStart()
	{
		bTimerStart = true;
	}
	
	void TimerStop()
	{
		bTimerStart = false;
		TimerReset();
	}
	
	void TimerReset()
	{
		limitTime = waitDelayTime;
	}
	
	void SetIndex(int index)
	{
		selectIndex = index;
	}
}
