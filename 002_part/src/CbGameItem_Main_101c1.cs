/*
 * Finds the scene manager tagged MiniGameMgr and starts with its items disabled and the
 * TimeCheck_GameItem coroutine running. After the base class handles a success or failure, it
 * reports the outcome to that manager. ResetData reactivates the check items and re-links them,
 * the drag items and the success interactions to this object through SendMessage, so a new round
 * can reuse them.
 */
using UnityEngine;


[System.Serializable]
public class CbGameItem_Main_101c1 : CbGameItemBase
{
	public CbMiniGameMgr miniGameMgr;

	public override void Awake()
	{
		GameObject minigame = GameObject.FindWithTag("MiniGameMgr");
		if (minigame != null)
			this.miniGameMgr = (CbMiniGameMgr)minigame.GetComponent("CbMiniGameMgr");

		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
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

	public override void FailStep(int index_checkitem)
	{
		Debug.Log("GameItem FailStep " + gameObject);
		Debug.Log("CurrentCount " + CurrentCount + ", index_checkItem : " + index_checkitem);
		Debug.Log("fail_InteractionItems.Count " + fail_InteractionItems.Count);

		if (fail_InteractionItems != null && fail_InteractionItems.Count != 0)
		{
			// index_checkitem is one-based here: index 1 plays the first fail interaction and
			// hides the first wrong check item.
			fail_InteractionItems[index_checkitem - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			wrongCheckItems[index_checkitem - 1].SetActive(false);
		}
		bFailStep = true;
	}

	public override void ResetData()
	{
		CurrentCount = 0;

		int index = 0;
		foreach (GameObject checkItem in checkItems)
		{
			if (checkItem != null)
			{
				checkItem.SetActive(true);
				checkItem.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				// Non-null check items get consecutive indexes from 0, and nulls are skipped
				// without using one, so in [A, null, B] B gets 1.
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
