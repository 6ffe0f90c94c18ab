/*
 * A mini-game item that links itself to the scene's mini-game manager when it wakes, then reports
 * each success or failure step to that manager. The item lists inherited from CbGameItemBase are
 * all walked the same way. Each entry is coerced to a GameObject and skipped if that gives null.
 * The rest are then told through SendMessage to rebind to this item, reset or start.
 * DontRequireReceiver lets entries without a matching handler pass silently. When
 * replay-on-failure is set, a failure resets every list.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class  GameItem_Main_304c1 : CbGameItemBase
{

	public CbMiniGameMgr miniGameMgr;

	/// <summary>
	/// FindWithTag gives at most one manager. With no tagged object, miniGameMgr stays null and
	/// success or fail steps are handled only by the base class. Counters are cleared and the
	/// listed items disabled before StartAction runs.
	/// </summary>
	public override void  Awake()
	{
		GameObject miniGameObj;
		miniGameObj = GameObject.FindWithTag("MiniGameMgr");
		if ((miniGameObj != null))
		{
			// The string form of GetComponent returns Component, hence the cast. A missing
			// component leaves the field null.
			this.miniGameMgr = miniGameObj.GetComponent("CbMiniGameMgr") as CbMiniGameMgr;
		}
		this.CurrentCount = 0;
		this.bProcessNextStep = false;
		this.EnableItems(false);
		this.StartAction();
	}

	public override void  SendSuccessStep()
	{
		base.SendSuccessStep();
		if ((this.miniGameMgr != null))
		{
			Debug.Log(("GameItem Success " + this.gameObject));
			this.miniGameMgr.SuccessMiniGameItem();
		}
	}

	public override void  SendFailStep()
	{
		base.SendFailStep();
		if ((this.miniGameMgr != null))
		{
			Debug.Log(("GameItem Fail " + this.gameObject));
			this.miniGameMgr.FailMiniGameItem();
		}
		// The reset runs after the manager has been told of the failure, so the items come back
		// active and reset for another try.
		if (this.bReplayModeOnFailure)
		{
			this.ResetData();
		}
	}

	/// <summary>
	/// Reactivates every listed item and re-sends its reset. Only check items also receive an
	/// index, counted in list order over non-null entries. With entries A, null, B, A gets 0 and B
	/// gets 1, because a skipped entry does not use up a number.
	/// </summary>
	override public void  ResetData()
	{
		Debug.Log(("GameItem ResetData " + this.gameObject));
		GameObject gameObj = null;
		int count = 0;
		foreach (object item in this.checkItems) {
			object value = item;
			// Entries that do not end up as a GameObject become null through the as cast and are
			// skipped by the check below.
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				gameObj.SetActive(true);
				gameObj.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("SetIndex", count, SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				count++;
			}
		}
		foreach (object item in this.wrongCheckItems) {
			object value = item;
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				gameObj.SetActive(true);
				gameObj.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}
		foreach (object item in this.dragItems) {
			object value = item;
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				gameObj.SetActive(true);
				gameObj.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Success interaction items are only reactivated and reset. They are not bound to this
		// item, and EnableItems never touches them.
		foreach (object item in this.success_InteractionItems) {
			object value = item;
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				gameObj.SetActive(true);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Check, wrong-check and drag items are handled alike, and success interaction items are left
	/// out. On enable each object is activated before any message, then bound, reset and started.
	/// On disable the clear and reset messages go out first and deactivation comes last.
	/// </summary>
	override public void  EnableItems(bool enable)
	{
		Debug.Log((this.gameObject + " GameItem EnableItems " + enable));
		GameObject gameObj = null;
		foreach (object item in this.checkItems) {
			object value = item;
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				if (enable)
				{
					gameObj.SetActive(enable);
					gameObj.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
					gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
					gameObj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
					// Skips the disable branch below.
					continue;
				}
				gameObj.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				gameObj.SetActive(enable);
			}
		}
		foreach (object item in this.wrongCheckItems) {
			object value = item;
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				if (enable)
				{
					gameObj.SetActive(enable);
					gameObj.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
					gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
					gameObj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
					continue;
				}
				gameObj.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				gameObj.SetActive(enable);
			}
		}
		foreach (object item in this.dragItems) {
			object value = item;
			if (!(value is GameObject)) value = RuntimeServices.Coerce(value, typeof(GameObject));
			gameObj = value as GameObject;
			if ((gameObj != null))
			{
				if (enable)
				{
					gameObj.SetActive(enable);
					gameObj.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
					gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
					gameObj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
					continue;
				}
				gameObj.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				gameObj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				gameObj.SetActive(enable);
			}
		}
	}

}
