/*
 * Steps through a list of sub-items, showing one at a time, and counts successes until the
 * sequence ends. ResetData rebuilds the pool of unused indices and hides every sub-item;
 * ProcessStart then shows the first one, in array order or picked at random from the pool. Each
 * SuccessStep counts a success and moves on through GoToNextGameItem, while a failure either
 * restarts through ResetData or just moves on, depending on bReplayModeOnFailure. At the last step
 * the success count goes to endActionItem and to the object tagged MiniGameMgr, and the game item
 * is told this check item succeeded, after a half-second delay when an end action plays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbCheckItem04 : CbCheckItemBase
{
	public GameObject[] gameItems;
	public bool bReplayModeOnFailure;
	
	public bool bRandomSelectMode;
	
	// bRandomSelectMode를 사용할 경우 연출이 보여질 횟수
	public int totalCount_SuccessStep;	
	/// <summary>
	/// Counts every step taken, including failed ones that move on; count_Success counts only
	/// successes.
	/// </summary>
	public int count_SuccessStep;
	public int count_Success;
	
	public GameObject endActionItem;
	
	/// <summary>
	/// Pool of sub-item indices not yet shown in random mode; each pick removes its entry so no
	/// index repeats within one run.
	/// </summary>
	private UnityScript.Lang.Array checkGameItems;
	private int indexCurrentGameItem;
	
	private bool bEndAction = false;
	
	public CbCheckItem04() {
		bReplayModeOnFailure = true;
	}
	
	public override void Awake ()
	{
		base.Awake();
	}
	
	public override void ResetData()
	{
		base.ResetData();
		Debug.Log ("CheckItme04 ResetData " + gameObject);
		count_SuccessStep = 0;
		count_Success = 0;
		if( checkGameItems != null )
			checkGameItems.Clear();
		checkGameItems = null;
		// Fills the pool with 0 to gameItems.Length-1, e.g. 0, 1, 2 for three sub-items.
		checkGameItems = new UnityScript.Lang.Array();
		for (var i = 0; i < gameItems.Length; i++)
			checkGameItems.Add(i);
		// -1 matches no index, so every sub-item is hidden; nothing shows again until ProcessStart
		// runs.
		EnableGameItem(-1);
	}
	
	public override void ProcessStart ()
	{
		base.ProcessStart();
		Debug.Log (gameObject + " ProcessStart ");
		if( bRandomSelectMode )
		{
			Debug.Log ("checkGameItems " + checkGameItems);
			RandomSelectGameItem();
		}
		else
			EnableGameItem(count_SuccessStep);
	}
	
	/// <summary>
	/// Started by name so GoToNextGameItem can stop a pending run before starting a new one;
	/// bEndAction keeps it from acting when nothing set up an end action.
	/// </summary>
	public virtual IEnumerator TimeCheck()
	{
		if( bEndAction )
		{
			yield return new WaitForSeconds(0.5f);
			myGameObject.SetActive(false);
			miniGameItemScript.SuccessStep(indexCheckItem);
			bEndAction = false;
		}	
	}
	
	public override void SuccessStep ()
	{
		if( miniGameItemScript.bStartAction )
			return;
		
		if( miniGameItemScript.bProcessNextStep )
			return;
		
		Debug.Log("Success Step " + gameObject );
		
		// Unlike the base version this neither reports to the game item nor stops processing; it
		// only counts and advances.
		count_Success++;
		GoToNextGameItem();
	}
	
	public override void FailStep ()
	{
		base.FailStep();
	}
	
	// Order, Index, 일반 모드 까지 시간 연출 진행은 따로 구현
	// Order, Index, 일반 Item 경우
	// 해당 Item 의 Success Step 호출 
	public override void SuccessActionItem()
	{
		SuccessStep();
	}
	
	// Order, Index, 일반 모드 까지 시간 연출 진행은 따로 구현
	// Order, Index, 일반 Item 경우
	// 해당 Item 의 Fail Step 호출
	public override void FailActionItem()
	{
		// With replay, a failure clears the counts and hides all sub-items; otherwise the failed
		// step counts toward the total without raising count_Success.
		if( bReplayModeOnFailure )
			ResetData();
		else
			GoToNextGameItem();
	}
	
	public virtual void GoToNextGameItem()
	{
		Debug.Log("GoToNextGameItem CheckItem " + gameObject);
		count_SuccessStep++;
		
		if( bRandomSelectMode )
		{
			// Random mode ends after totalCount_SuccessStep steps, e.g. 3 steps out of 5
			// sub-items; sequential mode ends once every sub-item has been shown.
			if( count_SuccessStep == totalCount_SuccessStep )
			{
				Debug.Log("Success CheckItem " + gameObject );
				// 성공 혹은 실패 시 체크 프로세스를 중지 함
				bStopProcess = true;

				Debug.Log ("endActionItem " + endActionItem);

				if( endActionItem != null )
				{
					Debug.Log ("SetSuccessCount " + count_Success);
					endActionItem.BroadcastMessage("SetSuccessCount", count_Success, SendMessageOptions.DontRequireReceiver);
					endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					
					GameObject MiniGameItemMgr = GameObject.FindWithTag("MiniGameMgr");
					if( MiniGameItemMgr != null )						
						MiniGameItemMgr.SendMessage("SetSuccessCount", count_Success, SendMessageOptions.DontRequireReceiver);
	
					bEndAction = true;
					
					StopCoroutine("TimeCheck");
					StartCoroutine("TimeCheck");
				}
				else
				{
					myGameObject.SetActive(false);
					miniGameItemScript.SuccessStep(indexCheckItem);
				}
			}
			else
				RandomSelectGameItem();
		}
		else
		{
			if( count_SuccessStep == gameItems.Length )
			{
				Debug.Log("Success CheckItem " + gameObject );
				// 성공 혹은 실패 시 체크 프로세스를 중지 함
				bStopProcess = true;
				
				myGameObject.SetActive(false);
				miniGameItemScript.SuccessStep(indexCheckItem);
			}
			else
				EnableGameItem(count_SuccessStep);
		}
	}
	
	public virtual void RandomSelectGameItem ()
	{
		// Maps the float range to a valid pool position: with 3 entries, Range(0, 2.99) truncates
		// to 0, 1 or 2, and the 0.01 keeps the maximum from reaching 3.
		indexCurrentGameItem = (int)Random.Range(0f, checkGameItems.length - 0.01f);
		Debug.Log("Random indexCurrentGameItem = " + indexCurrentGameItem);
		// The pool holds sub-item indices, so the entry at the chosen position, not the position
		// itself, picks the sub-item before the entry is removed.
		EnableGameItem((int)checkGameItems[indexCurrentGameItem]);
		checkGameItems.RemoveAt(indexCurrentGameItem);
		Debug.Log ("checkGameItems " + checkGameItems);
	}
	
	public override void EnableGameItem(int currentindex)
	{
		Debug.Log (gameObject + " EnableGameItem " + currentindex);
		
		//currentindex 를 제외한 나머지는 비 활성화
		for( var i = 0; i < gameItems.Length ; i ++ )
		{
			// Example with three sub-items and currentindex 1: item 1 is shown at local y 0 and
			// started, while items 0 and 2 are moved to y 100, told EnableItems false while still
			// active, then deactivated.
			if( i == currentindex )
			{
				gameItems[i].SetActive(true);
					
				// Y 위치 0  설정
				float gameItemPos = 0;		
				Vector3 pos	= gameItems[i].transform.localPosition;		
				pos.y = gameItemPos;		
				gameItems[i].transform.localPosition = pos;
				gameItems[i].SendMessage("EnableItems", true, SendMessageOptions.DontRequireReceiver);	
				gameItems[i].SendMessage("StartAction", SendMessageOptions.DontRequireReceiver);
			}
			else
			{			
				//  위치 100  설정
				float gameItemPos2 = 100;	
				Vector3 pos2	= gameItems[i].transform.localPosition;	
				pos2.y = gameItemPos2;		
				gameItems[i].transform.localPosition = pos2;
				gameItems[i].SendMessage("EnableItems", false, SendMessageOptions.DontRequireReceiver);
				gameItems[i].SetActive(false);
			}		
		}
		
	}
}
