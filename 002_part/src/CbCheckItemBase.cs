/*
 * Holds the shared state and reporting for check items. Each caches its own transform and object,
 * finds the CbGameItemBase on miniGameItem, and reports success or failure to it with
 * indexCheckItem. ResetData and ProcessStart clear bStopProcess, and reporting a result sets it so
 * subclasses can ignore further input.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItemBase : MonoBehaviour
{	
	// MiniGameManager 에 판단 여부
	public int indexCheckItem;
	
	protected Transform myTransform;
	protected GameObject myGameObject;
	protected bool bStopProcess;

	public GameObject miniGameItem;
	public CbGameItemBase miniGameItemScript;
	
	public CbCheckItemBase() {
	}
	
	public virtual void Awake ()
	{
		myTransform = transform;
		myGameObject = gameObject;
		bStopProcess = false;

		// The script is resolved only here and in DynamicSetGameItem.
		if( miniGameItem != null )
			miniGameItemScript = (CbGameItemBase)miniGameItem.GetComponent("CbGameItemBase");
	}
	
	public virtual void ResetData ()
	{
		bStopProcess = false;
	}
	
	public virtual void ProcessStart ()
	{
		bStopProcess = false;
	}
	
	public virtual void SuccessStep ()
	{
		// Results are dropped without stopping processing when there is no game item, when its
		// action is running or when it is already moving to the next step.
		if( miniGameItemScript == null )
			return;

		if( miniGameItemScript.bStartAction )
			return;
		
		if( miniGameItemScript.bProcessNextStep )
			return;
		
		Debug.Log ("Success Step");
		
		// 성공 혹은 실패 시 체크 프로세스를 중지 함
		bStopProcess = true;			

		// Order, Check, 일반 아이템 Success Step 호출 
		miniGameItemScript.SuccessStep(indexCheckItem);
	}
	
	public virtual void FailStep ()
	{
		if( miniGameItemScript == null )
			return;
		
		if( miniGameItemScript.bStartAction )
			return;
		
		if( miniGameItemScript.bProcessNextStep )
			return;
		
		Debug.Log ("Fail Step");
		
		// 성공 혹은 실패 시 체크 프로세스를 중지 함
		bStopProcess = true;
		
		// Order, Check, 일반 아이템 Fail Step 호출 
		miniGameItemScript.FailStep(indexCheckItem);
	}
	
	public virtual void SuccessActionItem()
	{
	}
	
	public virtual void FailActionItem()
	{	
	}
	
	// Hooks of the input, trigger, drag and timer handling that subclasses supply
	public virtual void Update() {}
	public virtual void CheckProcess(RaycastHit hit) {}
	public virtual void CheckProcess() {}
	public virtual void OnTriggerEnter(Collider other) {}
	public virtual void OnTriggerExit(Collider other) {}
	public virtual void SetDragStart() {}
	public virtual void SetDragStop() {}
	public virtual System.Collections.IEnumerator TimerCheck() { yield break; }
	public virtual System.Collections.IEnumerator TimeCheck() { yield break; }
	public virtual void GoToNextGameItem() {}
	public virtual void RandomSelectGameItem() {}
	
	public virtual void EnableGameItem(int currentindex)
	{
	}
	
	public virtual void SetIndex(int index)
	{
		indexCheckItem = index;
	}
	
	/// <summary>
	/// Only the object is stored; miniGameItemScript follows it only if this runs before Awake.
	/// </summary>
	public virtual void SetMiniGameItem(GameObject item)
	{
		miniGameItem = item;
	}
	
	public virtual void DynamicSetGameItem(GameObject item)
	{
		miniGameItem = item;
		if( miniGameItem != null )
			miniGameItemScript = (CbGameItemBase)miniGameItem.GetComponent("CbGameItemBase");
	}
		
	public virtual void DynamicClearGameItem()
	{
		miniGameItem = null;
		// With both cleared, SuccessStep and FailStep return at their first check.
		miniGameItemScript = null;
	}
}
