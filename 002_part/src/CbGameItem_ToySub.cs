/*
 * A game item that reports its outcome to a parent object by message and can restart itself after
 * a failure. Success is forwarded to parentActionItem as SuccessActionItem. Failure is forwarded
 * as FailActionItem only when replay on failure is off. When replay is on, the item resets itself
 * instead, through ResetDataToy when bFailOncePlay is set and through the inherited ResetData
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class CbGameItem_ToySub : CbGameItemBase
{
	public GameObject parentActionItem;
	public bool bFailOncePlay = true;
	
	public override void Awake()
	{
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
	}
	
	public override void SendSuccessStep()
	{
		Debug.Log("ActionItem GameItem Success " + gameObject);
		if( parentActionItem != null )
			parentActionItem.SendMessage("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
	}
	
	public override void SendFailStep()
	{
		Debug.Log("ActionItem GameItem Fail " + gameObject);
		if( bReplayModeOnFailure == true ){
			if( bFailOncePlay == true )
				ResetDataToy();
			else
				ResetData();
		}else{
			if( parentActionItem != null )
				parentActionItem.SendMessage("FailActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Starts counting from zero again. Each correct item is re-enabled, bound to this object and
	/// reset. Each wrong item is unbound, reset and hidden. Null entries are skipped.
	/// </summary>
	public virtual new void ResetDataToy()
	{
		CurrentCount = 0;
		foreach( GameObject childObject in checkItems ){
			if( childObject != null ){
				childObject.SetActive(true);
				childObject.SendMessage("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				childObject.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}
		foreach( GameObject childObject in wrongCheckItems ){
			if( childObject != null ){
				childObject.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				childObject.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				childObject.SetActive(false);
			}
		}
	}
	
	public virtual new void Main()
	{
	}
}
