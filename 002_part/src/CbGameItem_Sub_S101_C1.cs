/*
 * Runs one game step as a polling coroutine driven by flags from CbGameItemBase. The start,
 * success, fail and next-step flags are handled in that order in one loop, with configured delays
 * between them. Success is reported to parentActionItem by SendMessage. Failure is reported the
 * same way, unless replay on failure is set, in which case the step resets. An idle timer fires
 * the waiting action item once waitTime seconds pass without input, counted from
 * SetWaitCheckTimeNow.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CbGameItem_Sub_S101_C1 : CbGameItemBase
{
	public GameObject parentActionItem;
	public float waitTime = 10;
	/// <summary>
	/// float.MaxValue disarms the idle timer: MaxValue plus waitTime stays above Time.time, so the
	/// hint can fire only after SetWaitCheckTimeNow stamps a real time.
	/// </summary>
	private float waitCheckTime = float.MaxValue;
	
	public virtual void Awake ()
	{
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems (false);
		
		StartCoroutine ("TimeCheck_GameItem");
	}
	
	//------------------------------------------
	// 최종 성공
	public virtual void SendSuccessStep ()
	{
		Debug.Log ("ActionItem GameItem Success " + gameObject);
		if(parentActionItem != null)
			parentActionItem.SendMessage ("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
	}
	
	//-----------------------------------------
	// 최종 실패
	public virtual void SendFailStep ()
	{
		Debug.Log ("ActionItem GameItem Fail " + gameObject);
		if (this.bReplayModeOnFailure)
		{
			ResetData ();	// Retry if Fail
		}
		else if(parentActionItem != null)
		{
		parentActionItem.SendMessage ("FailActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator TimeCheck_GameItem ()
	{
		while (true)
		{
			//-----------------------------------------------------------------
			// 게임 시작후 지연시간이 적용되는 부분.
			if (bStartAction)
			{
				yield return new WaitForSeconds (startDelayTime);	// 조건문 시작지연
				bStartAction = false;	//중복실행방지
				
				ResetData ();
				yield return new WaitForSeconds (processStartDelayTime);	// 실제 시작지연
				ProcessStart ();
					
				// 대기모드 설정(게임 진행중 이벤트 보류)
				if (waitingActionItem != null)
					bWaitingAction = true;
			}
			//-----------------------------------------------------------------
			// 정답인 경우
			if (bSuccessStep)
			{
				// Every result branch disarms the idle timer, so no hint starts while a result is
				// being shown.
				waitCheckTime = float.MaxValue;
				bWaitingAction = false;	// 대기모드 종료
				
				Debug.Log ("bSuccessStep " + gameObject);
				
				yield return new WaitForSeconds (successStepDelayTime);
				
				// The end action gets ActionStart and its endDelayTime before the parent hears of
				// the success.
				if (bEndAction)
				{
					Debug.Log ("GameItem EndAction " + gameObject);

					endActionItem.BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds (endDelayTime);
					bEndAction = false;
			}
			SendSuccessStep ();
			bSuccessStep = false;
		}
			
			//-----------------------------------------------------------------
			// 오답인 경우
			if (bFailStep)
			{
				waitCheckTime = float.MaxValue;
				
				yield return new WaitForSeconds (failStepDelayTime);
				
				SendFailStep ();
				bFailStep = false;
			}
			//-----------------------------------------------------------------
			// 다음단계
			if (bProcessNextStep)
			{
				waitCheckTime = float.MaxValue;
				
				Debug.Log ("bProcessNextStep " + gameObject);
				yield return new WaitForSeconds (nextCountDelayTime);
				bProcessNextStep = false;
			}
			//-----------------------------------------------------------------
			// 대기 모드 중.
			if (bWaitingAction && waitCheckTime + waitTime < Time.time)	// waitTime 동안 아무 입력이 없는 경우
			{
				if (waitingActionItem != null)
				{
					Debug.Log ("bWaitingAction " + gameObject);
					waitCheckTime = float.MaxValue;
					waitingActionItem.BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			yield return null;
		}
	}
	public virtual void SetWaitCheckTimeNow ()
	{
		waitCheckTime = Time.time;
	}
}
