/*
 * Holds the stack of open popups that PopupManager uses to decide which popup is in front. Start
 * creates the stack, and an "OnLogout" message empties it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupPageController : MonoBehaviour {

	//PopupController - PopupPageController
	//PopupController - ManagePageController, ManagePage

	private Stack<PopupComponent> stackPopupComponent;
	// Use this for initialization
	void Start () {
	
		stackPopupComponent = new Stack<PopupComponent>();
		Messenger.AddListener("OnLogout", OnLogout);
	}
	
	public void ClearStack()
	{
		this.stackPopupComponent.Clear();
	}

	private void OnLogout()
	{
		this.stackPopupComponent.Clear();
	}
	
	/// <summary>
	/// PopupManager calls this before PeekPopupPage or PopPopupPage, since Stack Peek and Pop throw
	/// on an empty stack.
	/// </summary>
	public bool CheckCurrentFrontStage()
	{
		if(stackPopupComponent.Count == 0){
			return false;
		}
		
		return true;
	}
	
	public void PushPopupPage(PopupComponent pTargetPopupController)
	{
		stackPopupComponent.Push(pTargetPopupController);
	}
	
	public PopupComponent PeekPopupPage()
	{
		PopupComponent target = stackPopupComponent.Peek();
		return target;
	}
	
	public PopupComponent PopPopupPage()
	{
		PopupComponent popComponent =  stackPopupComponent.Pop();
		
		return popComponent;
	}
	
	public void AllPopupClose()
	{
		// Only the front popup is deactivated. Lower popups are removed from the stack with no
		// call made on them.
		if(stackPopupComponent.Count > 0) {
		
		   PopupComponent popComponent = this.stackPopupComponent.Peek();
		   	this.stackPopupComponent.Clear();
		   popComponent.gameObject.SetActive(false);
		}
	}
}
