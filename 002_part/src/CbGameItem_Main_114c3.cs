/*
 * Top-level game item that records successful steps, triggers the matching interaction objects and
 * reports the overall outcome to the scene's CbMiniGameMgr, which Awake finds by tag. SuccessStep
 * is called for each correct check item and handles three modes. In multi-answer mode it counts
 * hits until every check item is done. In select mode it finishes on the first correct pick. In
 * the default mode it plays interaction items in sequence. The Send calls do nothing extra when no
 * manager was found.
 */
using UnityEngine;

// CbMiniGameMgr 하위에 있는 CbGameItem_Main

[System.Serializable]

public class CbGameItem_Main_114c3 : CbGameItemBase 
{
	public CbMiniGameMgr miniGameMgr;
	
	public override void Awake()
	{
		GameObject minigamemgr = GameObject.FindWithTag("MiniGameMgr");
		if (minigamemgr != null)	miniGameMgr = (CbMiniGameMgr)minigamemgr.GetComponent("CbMiniGameMgr");
		
		CurrentCount = 0;
		
		bProcessNextStep = false;
		EnableItems(false);
		
		StartCoroutine("TimeCheck_GameItem");
	}

	public override void SendSuccessStep()
	{
		base.SendSuccessStep();
		
		if (miniGameMgr != null)
		{
			Debug.Log("GameItem Success " + gameObject);
			
			miniGameMgr.SuccessMiniGameItem();
		}
	}
	
    public override void SendFailStep()
	{
		base.SendFailStep();
		
		if (miniGameMgr != null)
		{
			Debug.Log("GameItem Fail " + gameObject);
			
			miniGameMgr.FailMiniGameItem();
		
			if (bReplayModeOnFailure)	ResetData();
		}
	}
	
	public override void SuccessStep(int index_checkitem)
	{
		Debug.Log ("GameItem SuccessStep index_checkitem" + index_checkitem);
		
		bProcessNextStep = true;	// 받아온 index 의 다음 단계부터 수행
		
		if (bMultiAnswerMode)
		{
			CurrentCount++;
			
			if (success_InteractionItems != null && success_InteractionItems.Count > 0)
			{
				if (index_checkitem < success_InteractionItems.Count)
				{
					Debug.Log ("GameItem success_InteractionItems " + index_checkitem);
					// The running count goes along so receivers can react to how many answers have
					// been given.
					success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", CurrentCount);
				}
			}
			
			// Every third success waits 2 seconds before the next count and the others wait 0.1,
			// so CurrentCount 3 or 6 gives 2f.
			if (CurrentCount % 3 == 0){
				nextCountDelayTime = 2f;
			}else{
				nextCountDelayTime = 0.1f;
			}
			
			if (checkItems.Count == CurrentCount)
			{
				bSuccessStep = true;
				EnableItems(false);
				
				CheckEndAction();
			}
		}
		else if (bSelectMode)
		{
			if (success_InteractionItems != null && success_InteractionItems.Count > 0)
			{
				if (index_checkitem < success_InteractionItems.Count)
				{
					Debug.Log ("GameItem success_InteractionItems " + index_checkitem);
					
					success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			bSuccessStep = true;
			EnableItems(false);
			
			CheckEndAction();
		}
		else
		{
			CurrentCount++;
			
			if (success_InteractionItems != null && success_InteractionItems.Count > 0)
			{
				if (CurrentCount <= success_InteractionItems.Count)
				{
					Debug.Log ("success_InteractionItems ActionStart " + gameObject);
					// The count is one-based here, so the first success plays element 0 and the
					// second plays element 1.
					success_InteractionItems[CurrentCount-1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			bSuccessStep = true;
			EnableItems(false);
			
			CheckEndAction();
		}
	}
}
