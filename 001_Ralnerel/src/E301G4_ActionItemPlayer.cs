/*
 * Relays game events to action item objects. Start, success, fail and end each send ActionStart to
 * their own object, and success and fail first pass an index through SetIndex. While its timer
 * runs, it counts down waitDelayTime, triggers the wait item when the countdown expires, and then
 * restarts the countdown.
 */
using UnityEngine;

public class E301G4_ActionItemPlayer : MonoBehaviour {

	public GameObject startActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;
	public float waitDelayTime;

	public GameObject controller;

	/// <summary>
	/// Set by SetIndex and forwarded to the success item.
	/// </summary>
	int selectIndex;
	int failCount = 0;
	float limitTime;
	bool bTimerStart;

	void Start()
	{
		TimerReset();
	}

	void Update()
	{
		// With waitDelayTime 5, the wait item plays after 5 s and the countdown starts again.
		if(bTimerStart){
			limitTime -= Time.deltaTime;
			if(limitTime < 0){				
				TimerReset();
				waitActionItem.SendMessage("ActionStart",SendMessageOptions.RequireReceiver);
			}
		}
	}

	void GameStart()
	{
		startActionItem.SendMessage("ActionStart",SendMessageOptions.RequireReceiver);
	}

	void GameEnd(bool isSuccess)
	{
		endActionItem.SendMessage("ActionStart",SendMessageOptions.RequireReceiver);
	}

	void SetSuccessStep()
	{
		successActionItem.SendMessage("SetIndex",selectIndex,SendMessageOptions.RequireReceiver);
		successActionItem.SendMessage("ActionStart",SendMessageOptions.RequireReceiver);
	}

	void SetFailStep()
	{
		// Passes 0, 1 and 2 for the first three fails, and the third fail also ends the game as a
		// loss.
		failActionItem.SendMessage("SetIndex",failCount++,SendMessageOptions.RequireReceiver);
		failActionItem.SendMessage("ActionStart",SendMessageOptions.RequireReceiver);
		if(failCount == 3){
			controller.SendMessage("SetEndMode",false,SendMessageOptions.RequireReceiver);
		}
	}

	void TimerStart()
	{		
		bTimerStart = true;
	}

	void TimerStop()
	{
		bTimerStart = false;
		// Stopping also rewinds the countdown, so a later TimerStart waits the full delay.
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
