/*
 * Opens the shared kids-lock popup after replacing its stored result callback with the one given
 * to the constructor, so only the latest caller is notified.
 */
using UnityEngine;


public class CommandOpenKidsLock : ICommand {
	
	private PopupKidsLock.KidsLockResult callback;
	
	public  CommandOpenKidsLock( PopupKidsLock.KidsLockResult callback )
	{
		this.callback = callback;	
	}
	
	
	public void Execute()
	{	
		PopupKidsLock kidsLock = (PopupKidsLock)PritevioPlatform.GetPopupManager().PickIndexKeyPopup ("Popup0_KidsLock");
		
		if(kidsLock.callBackResult != null)
		{
			kidsLock.callBackResult = null;
		}
		
		kidsLock.callBackResult 		= callback;
		
		PritevioPlatform.GetPopupManager().PopupShowEvent ("Popup0_KidsLock");		
	}
}
