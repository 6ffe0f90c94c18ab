/*
 * Sends the user to the shop or the missions page and closes the popup after each choice. A speech
 * object is shown only for guest members.
 */
using UnityEngine;

public class PopupLeadPayment : PopupComponent
{
	public GameObject speechObj;
	public HeaderShopView shopObj;
	public HeaderPointView pointObj;
	
	public override void ShowPopup ()
	{
		base.ShowPopup ();
		SetSpeech();
	}
	
	public override void HidePopup ()
	{

	}
	
	public override void ClosePopup ()
	{
		base.ClosePopup ();		
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}

	private void SetSpeech()
	{
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
			speechObj.SetActive(true);
		else
			speechObj.SetActive(false);
	}
	
	public void OnSelectShopKidsLock()
	{
		// Passes ClosePopup as the completion callback, so closing is left to the header view.
		shopObj.OnSelectShopKidsLock(ClosePopup);
	}

	public void OnSelectPointKidsLock()
	{
		pointObj.OnSelectPointKidsLock(ClosePopup);
	}

	public void OnSelectShop()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		// The page is opened before the popup closes.
		PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.SingleTop);
		ClosePopup();
	}
	
	public void OnSelectPoint()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		PageModalController.Show("PageModal_Mission", PageModalController.PageFlag.SingleTop);
		ClosePopup();
	}
	
	private void Start ()
	{
		
	}

}
