/*
 * Login toast: guests see a localized guest message, and members see the localized login text with
 * [p0] replaced by their underlined email. Showing it broadcasts OnLogin to listeners.
 */
using UnityEngine;

public class ToastMessageUserEmailPopup : ToastPopupComponent
{
	public UILabel topEmailText = null;

	public ToastMessageUserEmailPopup()
	{
		
	}

	public void SetUserEmail(string pUserEmail)
	{
		if( PritevioPlatform.GetAccountManager().IsGuestIdMember() )
		{
			topEmailText.text = string.Empty;
			string strMessage = PritevioPlatform.GetLocalizeManager().ReturnId("Loginfo__guest_msg");
			topEmailText.text = strMessage;
		}
		else
		{
			topEmailText.text = string.Empty;
			topEmailText.text = pUserEmail;
			EmailTransform();
		}
	}

	void EmailTransform()
	{
		// Wraps the email in [u] tags so the label draws it underlined where [p0] stood.
		string tempMessage = "[u]" + topEmailText.text + "[/u]";
		string strMessage = PritevioPlatform.GetLocalizeManager().ReturnId("alert_login");
		topEmailText.text = strMessage.Replace( "[p0]" , tempMessage );
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		Messenger.Broadcast("OnLogin");
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	
	public override void TweenGob()
	{
		base.TweenGob();
		gameObject.transform.localScale = Vector3.one;
		// Resets to unit scale, then runs a half-second exponential ease-out scale tween.
		iTween.ScaleTo( gameObject , iTween.Hash( "x" , 1 , "y" , 1 , "time" , 0.5f , "easetype" , iTween.EaseType.easeOutExpo));
	}
}
