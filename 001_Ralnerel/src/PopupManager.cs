/*
 * Keeps three string-keyed registries of popup components: plain popups, toast popups and page
 * modals. It also drives showing and hiding of plain popups through a stack held by the child
 * PopupPageController, while PopupController does the actual show and hide. A popup must be
 * registered under a key before PopupShowEvent can find it, and a second registration under the
 * same key is ignored. Start fills the controller references from this object or its children, so
 * the show and hide calls depend on Start having run. Two input-blocking objects are kept: one is
 * switched by popup type on show, the other is moved and switched through SetActiveInputBlock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour {

	/// <summary>
	/// Found in Start and handed out by GetUsefulAlertPopup; the sign-up forms reach their error
	/// alerts through it.
	/// </summary>
	private UsefulAlertPopup usefulAlertPopup;
	
	/// <summary>
	/// Both are found in Start. PopupController shows and hides a single popup, and
	/// PopupPageController holds the stack that decides which popup is in front.
	/// </summary>
	private PopupController popupController;
	private PopupPageController popupPageController;

	public GameObject inputBlockBox;
	
	/// <summary>
	/// Switched on every PopupShowEvent: off for BottomUp popups and on for every other type.
	/// SetPopupInputBlock can replace it.
	/// </summary>
	public GameObject popupinputBlockBox;

//##### MessageBox
	//AlertPopup
	public GameObject alertPopupPrefabs;
	
//#### ToastPopup
//	#Resources/Prefabs/Common/Popup/ToastPopup
	private GameObject alertPopupUI;
	
	private GameObject toastPopupUI;
	
	private GameObject pageModalUI;
		
	/// <summary>
	/// Each registry maps a caller-chosen unique key to a component, and a lookup by an unknown key
	/// returns null.
	/// </summary>
	private Dictionary<string,ToastPopupComponent> toastPopupComponentBundle = new Dictionary<string, ToastPopupComponent>();
	private Dictionary<string,PageModalComponent> pageModalComponentBundle  = new Dictionary<string, PageModalComponent>();

	/// <summary>
	/// PopupShowEvent reads this registry, and DestroyAlertPopupUI removes the "AlertPopup" key
	/// from it.
	/// </summary>
	private Dictionary<string,PopupComponent> popupComponentBundle          = new Dictionary<string, PopupComponent>();
	public PopupManager()
    {   
    }
	
	void Start () {
		popupController = GetComponentInChildren<PopupController>();	
		popupPageController = GetComponentInChildren<PopupPageController>();
		usefulAlertPopup = GetComponentInChildren<UsefulAlertPopup> ();	
	}

	public void InitPopupComponentBundle()
	{
		// Clears in place, so the same dictionary instance stays in use with no entries.
		if(popupComponentBundle != null)
			popupComponentBundle.Clear();
	}
	
	public void InitToastPopupComponentBundle()
	{
		if(toastPopupComponentBundle != null)
			toastPopupComponentBundle.Clear();
	}
	
	public void InitPageModalComponentBundle()
	{
		if(pageModalComponentBundle != null)
			pageModalComponentBundle.Clear();
	}
	
	public void InstantiateAlertPopup()
	{
		// Only the newest instance is kept in alertPopupUI, and DestroyAlertPopupUI destroys that
		// one.
		GameObject alertPopup = Instantiate(alertPopupPrefabs) as GameObject;
		alertPopupUI = alertPopup;
	}
	
	public void DestroyAlertPopupUI()
	{
		// The registry entry is removed before DestroyImmediate, which destroys the object at once
		// rather than at the end of the frame.
		popupComponentBundle.Remove("AlertPopup");
		DestroyImmediate(alertPopupUI);
	}
	
	public void RegisterPopup(PopupComponent pPopup, string indexUniqueString)
	{
		// First registration wins: a repeated key leaves the existing component in place and drops
		// the new one.
		if(!this.popupComponentBundle.ContainsKey(indexUniqueString)){
			this.popupComponentBundle.Add(indexUniqueString, pPopup);
		}
		else{
		}
	}
	
	public PopupComponent PickIndexKeyPopup(string pKeyBundleIndex){
		PopupComponent popup;
		// TryGetValue sets popup to null when the key is missing, so this returns the matched
		// component or null.
		if(this.popupComponentBundle.TryGetValue(pKeyBundleIndex, out popup)){
			return popup;
		}
		
		return popup;
	}
		
	public void SetPopupInputBlock(GameObject pInputBlockBox)
	{
		popupinputBlockBox = pInputBlockBox;
	}	
	
	public void SetActivePopInputBlock(bool pBvalue)
	{
		popupinputBlockBox.SetActive(pBvalue);
	}

//#### PopupController API Area ####### Show/Hide
	
	public void PopupShowEvent(string pKeyBundleIndex)
	{
		// Expects the key to be registered. The input block is set from the popup type before the
		// stack is checked, so it changes even when the popup is already in front and the method
		// returns early.
		PopupComponent pTargetPopup = PickIndexKeyPopup(pKeyBundleIndex);

		if(pTargetPopup.popupType == PopupType.BottomUp){
			SetActivePopInputBlock(false);
		}else{
			SetActivePopInputBlock(true);
		}
		
		// Example: with stack [A], showing B hides A but keeps it on the stack, giving [A, B] with
		// B shown. Showing B again stops at the equality check.
		if(popupPageController.CheckCurrentFrontStage())
		{
			PopupComponent currentComponent = popupPageController.PeekPopupPage();
			if(currentComponent == pTargetPopup){
				return;
			}
			//기존 Popup은 Close 하지 않고 Active Off
			popupController.HidePopup(currentComponent);
			popupPageController.PushPopupPage(pTargetPopup);
			
			popupController.ShowPopup(pTargetPopup);
		}
		else
		{
			popupPageController.PushPopupPage(pTargetPopup);
			popupController.ShowPopup(pTargetPopup);
				
		}
	}
		
	public void PopupHideEvent()
	{
		
		// Pops and hides the front popup, then shows the new top through ShowPopup with a second
		// argument of 1. Example: [A, B] becomes [A] with A shown. An empty stack does nothing.
		if(popupPageController.CheckCurrentFrontStage())
		{
			//BackButton , Click BackGround Event Stack -> BlackKey
			PopupComponent popComponent = popupPageController.PopPopupPage();
			popupController.HidePopup(popComponent);
			//Stack 상위에 있다면 다시 Active On 해줘야 함
			if(popupPageController.CheckCurrentFrontStage())
			{
				PopupComponent peekComponent = popupPageController.PeekPopupPage();
				popupController.ShowPopup(peekComponent,1);
			}
				
		}		
	}
	
	public PopupController GetPopupController()
	{
		return this.popupController;
	}
	
	public PopupPageController GetPopupPageController()
	{
		return this.popupPageController;

	}

//#### PopupController API Area end####### Show/Hide
	
	
	
	
	
	
	
	
//####ToastPopup Manage Function
	public void SetToastPopupUi(GameObject pToastPopupUI)
	{
		toastPopupUI = pToastPopupUI;
	}
	
	public void RegisterToastPopup(ToastPopupComponent pTpopup, string indexUniqueString)
	{
		// Same first-wins rule as RegisterPopup.
		if(!this.toastPopupComponentBundle.ContainsKey(indexUniqueString)){
			this.toastPopupComponentBundle.Add(indexUniqueString, pTpopup);
		}
		else{
		}
	}
	
	public ToastPopupComponent PickIndexKeyToastPopup(string pKeyBundleIndex){
		ToastPopupComponent popup;
		if(this.toastPopupComponentBundle.TryGetValue(pKeyBundleIndex, out popup)){
			return popup;
		}
		
		return popup;
	}
	
	public void SetInputBlock(GameObject pInputBlockBox)
	{
		inputBlockBox = pInputBlockBox;
	}
	
	public void SetActiveInputBlock(bool pBvalue)
	{
		// Resets the block to the local origin before switching it, which undoes the offset set by
		// the two-argument overload.
		inputBlockBox.transform.localPosition = new Vector3(0,0,0);
		inputBlockBox.SetActive(pBvalue);
	}
	
	/// <summary>
	/// Differs from the one-argument version only in position: the block goes to local (0, -500, 0)
	/// whatever type is passed.
	/// </summary>
	public void SetActiveInputBlock(bool pBvalue, int type)
	{
		//Block Position Center->Top
		inputBlockBox.transform.localPosition = new Vector3(0,-500,0);
		inputBlockBox.SetActive(pBvalue);
	}
	
	public void SetPageModalUI(GameObject pPageModalUI)
	{
		pageModalUI = pPageModalUI;
	}
	
	public void ChangeActivePageModalUI()
	{
		// Toggles from activeInHierarchy, not activeSelf. If a parent is inactive, the object
		// reads as inactive and gets SetActive(true) even when it is already active itself.
		bool activeValue = pageModalUI.activeInHierarchy;
		if(activeValue){
			pageModalUI.SetActive(false);
		}else{
			pageModalUI.SetActive(true);
		}
	}
	
	public void RegisterPageModal(PageModalComponent pTpopup, string indexUniqueString)
	{
		// Same first-wins rule; a repeated key is ignored.
		if(!this.pageModalComponentBundle.ContainsKey(indexUniqueString)){
			
			this.pageModalComponentBundle.Add(indexUniqueString, pTpopup);
		}
		else{
		}
	}
	
	public PageModalComponent PickIndexKeyPageModal(string pKeyBundleIndex){
		PageModalComponent popup;
		// Returns null for an unknown key.
		if(this.pageModalComponentBundle.TryGetValue(pKeyBundleIndex, out popup)){
			return popup;
		}
		
		return popup;
	}

	public UsefulAlertPopup GetUsefulAlertPopup()
	{
		return usefulAlertPopup;
	}

}
