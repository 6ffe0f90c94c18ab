/*
 * Runs a sequence of mini games one at a time. Start or ReStart triggers an optional intro object,
 * shows the first game and starts the TimeCheck loop. Each success reported through
 * SuccessMiniGameItem triggers the matching interaction object and advances via GoToNextGameItem.
 * After the last game, all games are hidden, the success object receives the score and
 * ActionStart, and TimeCheck deactivates this manager after successStepDelayTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbMiniGameMgr : MonoBehaviour
{
	public List<GameObject> miniGameItems = new List<GameObject>();
	public List<GameObject> interactionItems = new List<GameObject>();
	
	public GameObject startInteractionItem;
	public float delayTime_StartMiniGame = 0.1f;
	public GameObject endInteractionItem;
	public GameObject successInteractionItem;
	public GameObject failInteractionItem;
	public float successStepDelayTime = 1f;
	public int indexPlayActionItem = 0;
	private int CurrentCount = 0;
	public int count_SuccessItem = 0;
	
	private bool bSuccessStep = false;

	private bool bFailStep = false;
	
	
	// 게임 스테이지 처리
	public virtual IEnumerator  Start (){
		CurrentCount = 0;
		count_SuccessItem = 0;
		if(startInteractionItem != null) {
			startInteractionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(delayTime_StartMiniGame);
		}
		
		EnableGameItem(CurrentCount);
		yield return new WaitForSeconds(0.1f);		
		
		StartCoroutine("TimeCheck");
	}
	
	public virtual IEnumerator  ReStart (){
		CurrentCount = 0;
		count_SuccessItem = 0;
		if(startInteractionItem != null) {
			startInteractionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(delayTime_StartMiniGame);
		}
		
		EnableGameItem(CurrentCount);
		yield return new WaitForSeconds(0.1f);		
		
		StartCoroutine("TimeCheck");
	}
	
	// time 처리 함수
	public virtual IEnumerator  TimeCheck (){
		while(true) {
			if(bSuccessStep) {
				yield return new WaitForSeconds(successStepDelayTime);
				gameObject.SetActive(false);
				bSuccessStep = false;
			}
			
			if(bFailStep) {
				yield return new WaitForSeconds(1f);
				bFailStep = false;
			}
			
			yield return null;
		}
	}
	
	// 게임 아이템별 활성화 처리
	public virtual void  EnableGameItem ( int currentindex  ){
		// The chosen game is raised to local height 0 and started. The others are parked at height
		// 100, told EnableItems(false) and deactivated. An index equal to miniGameItems.Count
		// matches none, so every game is hidden.
		for(int i=0; i<miniGameItems.Count; i++) {
			if(currentindex == i) {
				var myPos = miniGameItems[i].transform.localPosition;
				myPos.y = 0;
				miniGameItems[i].transform.localPosition = myPos;
				miniGameItems[i].SetActive(true);
				
				miniGameItems[i].SendMessage("StartAction", SendMessageOptions.DontRequireReceiver);
			}
			else {
				var myPos = miniGameItems[i].transform.localPosition;
				myPos.y = 100;
				miniGameItems[i].transform.localPosition = myPos;
				miniGameItems[i].SendMessage("EnableItems", false, SendMessageOptions.DontRequireReceiver);
				miniGameItems[i].SetActive(false);
			}
		}
	}
	
	// 게임 아이템 Success Action
	public virtual void  SuccessMiniGameItem (){
		// interactionItems may be shorter than miniGameItems; steps past its end get no
		// interaction.
		if(interactionItems != null && interactionItems.Count != 0 && CurrentCount < interactionItems.Count)
			interactionItems[CurrentCount].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
		GoToNextGameItem();
	}
	
	// 게임 아이템 Fail Action
	public virtual void  FailMiniGameItem (){
	
	}
	
	// 다음 게임 스테이지로
	public virtual void  GoToNextGameItem (){
		CurrentCount++;
		EnableGameItem(CurrentCount);
		
		// Equality fires the success step once: with 3 games it fires at CurrentCount 3, and a
		// later call moves the count to 4 without repeating it.
		if(miniGameItems.Count == CurrentCount) { // 성공 스텝 
			bSuccessStep = true;
			
			if(successInteractionItem != null) {
				// The score reaches receivers before ActionStart does.
				successInteractionItem.BroadcastMessage("SetSuccessCount", count_SuccessItem, SendMessageOptions.DontRequireReceiver);
				successInteractionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}			
		}
	}
	
	/// <summary>
	/// Adds instead of replacing, so reports accumulate; Start and ReStart reset the total to 0.
	/// </summary>
	public virtual void  SetSuccessCount ( int count  ){
		count_SuccessItem += count;
	}
	
	public virtual void  Main (){}
}
