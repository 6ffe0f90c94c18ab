/*
 * Links a mini-game item to the object tagged MiniGameMgr and forwards its success and failure
 * reports there. SuccessStep counts correct answers and starts the matching entry in
 * success_InteractionItems. The mode flags decide when the step is complete. Multi-answer waits
 * for every check item, select mode finishes on the first pick, index mode waits until every
 * interaction item has run, and the default mode finishes at once. On completion the step is
 * marked successful, items are disabled and CheckEndAction runs.
 */
using UnityEngine;

public class GameItem_Main : CbGameItemBase
{
	
	public CbMiniGameMgr miniGameMgr;
	
	public GameObject messageReciever;
	
	public GameObject[] targetObjects;
	
	public override void Awake (){
		// If no object carries the tag, miniGameMgr keeps whatever was assigned, and with none
		// assigned reports are not forwarded.
		GameObject objTargetMiniGameMgr = GameObject.FindWithTag("MiniGameMgr");
		if (objTargetMiniGameMgr != (null))
		{
			miniGameMgr = (objTargetMiniGameMgr.GetComponent("CbMiniGameMgr") as CbMiniGameMgr);
		}
		// The counters are cleared and items disabled before StartAction, so the item begins from
		// a fresh, inactive state.
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartAction();
	}
	
	public override void SendSuccessStep (){
		base.SendSuccessStep();
		if (this.miniGameMgr != (null))
		{
			print(("GameItem Success " + gameObject));
			miniGameMgr.SuccessMiniGameItem();
		}
	}
	
	public override void SendFailStep (){
		base.SendFailStep();
		if (this.miniGameMgr != (null))
		{
			print(("GameItem Fail " + gameObject));
			miniGameMgr.FailMiniGameItem();
			// Replay-on-failure only resets data when a manager was found.
			if (this.bReplayModeOnFailure)
			{
				ResetData();
			}
		}
	}
	
	public override void SuccessStep ( int index_checkitem  ){
		print(("GameItem SuccessStep index_checkitem " + index_checkitem));
		bProcessNextStep = true;
		// The flags are checked in order: bMultiAnswerMode first, then bSelectMode, then
		// bIndexMode, and otherwise the sequential default.
		if (bMultiAnswerMode)
		{
			CurrentCount++;
			print(("GameItem SuccessStep CurrentCount " + CurrentCount));
			print(("GameItem SuccessStep checkItems.Count " + checkItems.Count));
			if (success_InteractionItems != (null))
			{
				if (success_InteractionItems.Count > 0)
				{
					if (index_checkitem < success_InteractionItems.Count)
					{
						print(("GameItem success_InteractionItems " + index_checkitem));
						success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// The step finishes only when the success count equals checkItems.Count. Otherwise the
			// recheck coroutine is restarted, so its wait begins again from this answer.
			if (checkItems.Count == CurrentCount)
			{
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
				if (this.bMultiAnswerMode_CheckBoxReCheck)
				{
					StopCoroutine("TimeCheck_MultiAnswerReCheck");
				}
			}
			else
			{
				if (this.bMultiAnswerMode_CheckBoxReCheck)
				{
					StopCoroutine("TimeCheck_MultiAnswerReCheck");
					StartCoroutine("TimeCheck_MultiAnswerReCheck");
				}
			}
		}
		else
		{
			if (bSelectMode)
			{
				if (success_InteractionItems != (null))
				{
					if (success_InteractionItems.Count > 0)
					{
						if (index_checkitem < success_InteractionItems.Count)
						{
							print(("GameItem success_InteractionItems " + index_checkitem));
							success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				// Select mode treats the first correct pick as the whole step.
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}
			else
			{
				if (bIndexMode)
				{
					CurrentCount++;
					if (success_InteractionItems != (null))
					{
						if (success_InteractionItems.Count > 0)
						{
							print("success_InteractionItems ActionStart " + CurrentCount + ", index : " + index_checkitem);
							// The Nth success hands targetObjects[index_checkitem] to interaction
							// item N-1 before starting it. For example, a second success with
							// index 3 sends targetObjects[3] to item 1. The index must lie within
							// targetObjects, and the success count must not exceed the item list.
							success_InteractionItems[(CurrentCount - 1)].SendMessage("SetObject", targetObjects[index_checkitem], SendMessageOptions.DontRequireReceiver);
							success_InteractionItems[(CurrentCount - 1)].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							// The receiver gets the chosen index. A handler such as
							// Gingerbread_appear_event_129_C2.SetCheckedIndex records it so that
							// choice is not offered again.
							messageReciever.SendMessage("SetCheckedIndex", index_checkitem, SendMessageOptions.DontRequireReceiver);
							if (CurrentCount >= success_InteractionItems.Count)
							{
								bSuccessStep = true;
								EnableItems(false);
								CheckEndAction();
							}
						}
					}
				}
				else
				{
					CurrentCount++;
					if (success_InteractionItems != (null))
					{
						if (success_InteractionItems.Count > 0)
						{
							// The default mode starts item CurrentCount-1 only while such an item
							// exists, but it completes the step either way.
							if (CurrentCount <= success_InteractionItems.Count)
							{
								print(("success_InteractionItems ActionStart " + gameObject));
								success_InteractionItems[(CurrentCount - 1)].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					bSuccessStep = true;
					EnableItems(false);
					CheckEndAction();
				}
			}
		}
	}
	
}
