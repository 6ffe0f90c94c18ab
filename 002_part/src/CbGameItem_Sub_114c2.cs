/*
 * Nested game item that reports its outcome to parentActionItem by message instead of to the
 * mini-game manager.
 */
using UnityEngine;

// CbGameItem_Main 하위에 있는 CbGameItem_Sub

[System.Serializable]

public class CbGameItem_Sub_114c2 : CbGameItemBase 
{
	public GameObject parentActionItem;
	
	public override void Awake()
	{
		CurrentCount = 0;
		
		bProcessNextStep = false;
		EnableItems(false);
		
		StartCoroutine("TimeCheck_GameItem");
		
		Debug.Log ("======= awake");
	}

	public override void SendSuccessStep()
	{
		Debug.Log("ActionItem GameItem Success " + gameObject);
		if (parentActionItem != null)	parentActionItem.SendMessage("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
	}
	
    public override void SendFailStep()
	{
		Debug.Log("ActionItem GameItem Fail " + gameObject);
		
		// With replay on failure the item resets and the parent is never told of the failure.
		if (bReplayModeOnFailure)	ResetData();
		else
		{
			if (parentActionItem != null)	parentActionItem.SendMessage("FailActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public override void FailStep(int index_checkitem)
	{
		Debug.Log ("GameItem FailStep " + gameObject);
		Debug.Log ("CurrentCount " + CurrentCount);
		Debug.Log ("fail_InteractionItems.Count " + fail_InteractionItems.Count);
		
		// index_checkitem is treated as one-based, so 1 plays fail_InteractionItems[0].
		fail_InteractionItems[index_checkitem-1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
		// Items are disabled so no further input is checked after a failure.
		bFailStep = true;
		EnableItems(false);
	}
}
