/*
 * On Awake, finds the manager tagged MiniGameMgr, disables its items and calls StartAction, then
 * turns check-item results into step outcomes. SuccessStep follows one of three flows.
 * Multi-answer mode counts answers until every check item, or all but one inactive item, is done.
 * Select mode ends on the first correct pick, and the default mode ends the step after one
 * success. Outcomes go to the manager after the base class handles them, and ResetData re-links
 * the child items for another round.
 */
using UnityEngine;


[System.Serializable]
public class GameItem_Main_101c1 : CbGameItemBase
{
	public CbMiniGameMgr miniGameMgr;
	public GameObject conditionActionItem;

	public override void Awake()
	{
		GameObject minigame = GameObject.FindWithTag("MiniGameMgr");
		if (minigame != null)
			this.miniGameMgr = (CbMiniGameMgr)minigame.GetComponent("CbMiniGameMgr");

		CurrentCount = 0;

		bProcessNextStep = false;
		EnableItems(false);

		StartAction();
	}

	public override void SendSuccessStep()
	{
		base.SendSuccessStep();

		if (this.miniGameMgr != null)
		{
			Debug.Log("GameItem Success " + gameObject);
			this.miniGameMgr.SuccessMiniGameItem();
		}
	}

	public override void SendFailStep()
	{
		base.SendFailStep();

		if (this.miniGameMgr != null)
		{
			Debug.Log("GameItem Fail " + gameObject);
			this.miniGameMgr.FailMiniGameItem();
		}
	}

	public override void SuccessStep(int index_checkitem)
	{
		Debug.Log("GameItem SuccessStep index_checkitem " + index_checkitem);

		bProcessNextStep = true;

		if (bMultiAnswerMode)
		{
			CurrentCount++;
			Debug.Log("GameItem SuccessStep CurrentCount " + CurrentCount);
			Debug.Log("GameItem SuccessStep checkItems.Count " + checkItems.Count);

			// In multi-answer and select modes, the check item's index picks the success
			// interaction directly, and an index beyond the list plays nothing.
			if (success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count)
			{
				Debug.Log("GameItem success_InteractionItems " + index_checkitem);
				success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}

			// The step finishes once successes equal the number of check items; with 3 check
			// items, the third success ends it.
			if (checkItems.Count == CurrentCount)
			{
				bSuccessStep = true;
				EnableItems(false);

				CheckEndAction();
			}
			else
			{
				// conditionActionItem plays on each multi-answer success that does not finish the
				// step by count.
				conditionActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

				// The step also ends when every check item but one is inactive: with 3 items, 2
				// hidden ones are enough.
				int tempcount = 0;
				foreach (GameObject checkItem in checkItems)
				{
					if (checkItem.active == false)
						tempcount++;
				}
				Debug.Log("GameItem SuccessStep tempcount " + tempcount);

				if (checkItems.Count - 1 == tempcount)
				{
					Debug.Log("GameItem SuccessStep CheckEndAction ");
					bSuccessStep = true;
					EnableItems(false);
					CheckEndAction();
				}
			}
		}
		else if (bSelectMode)
		{
			if (success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count)
			{
				Debug.Log("GameItem success_InteractionItems " + index_checkitem);
				success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}

			bSuccessStep = true;
			EnableItems(false);
			CheckEndAction();
		}
		else
		{
			CurrentCount++;
			// Default mode plays success interactions in order, one per success: the first success
			// plays entry 0, the second plays entry 1, until the list runs out.
			if (success_InteractionItems != null && success_InteractionItems.Count != 0 && CurrentCount <= success_InteractionItems.Count)
			{
				Debug.Log("success_InteractionItems ActionStart " + gameObject);
				success_InteractionItems[CurrentCount - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}

			bSuccessStep = true;
			EnableItems(false);
			CheckEndAction();
		}
	}


	public override void FailStep(int index_checkitem)
	{
		Debug.Log("GameItem FailStep " + gameObject);
		Debug.Log("CurrentCount " + CurrentCount);
		Debug.Log("fail_InteractionItems.Count " + fail_InteractionItems.Count);
		Debug.Log("GameItem fail_InteractionItems " + index_checkitem);
		// Unlike SuccessStep, index_checkitem is one-based here: 1 plays the first fail
		// interaction.
		fail_InteractionItems[index_checkitem - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

		bFailStep = true;
	}

	public override void ResetData()
	{
		Debug.Log("GameItem ResetData " + gameObject);

		CurrentCount = 0;

		int index = 0;
		foreach (GameObject checkItem in checkItems)
		{
			if (checkItem != null)
			{
				checkItem.SetActive(true);
				checkItem.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				checkItem.SendMessage("SetIndex", index, SendMessageOptions.DontRequireReceiver);
				checkItem.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);

				index++;
			}
		}

		foreach (GameObject _dragItem in dragItems)
		{
			if (_dragItem != null)
			{
				_dragItem.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				_dragItem.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}

		foreach (GameObject _successinteraction in success_InteractionItems)
		{
			if (_successinteraction != null)
				_successinteraction.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
		}
	}
}
