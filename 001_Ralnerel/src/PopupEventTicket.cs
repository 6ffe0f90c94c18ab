/*
 * Shows a pass-gift message whose texts depend on whether the platform scene is active. Confirming
 * or closing runs the stored callback and deactivates the popup.
 */
using UnityEngine;

public class PopupEventTicket : MonoBehaviour 
{
	public delegate void OnCompleteCallback();

	public OnCompleteCallback onCompleteCallback;

	public UILabel labelGiveMessage;
	public UILabel labelButton;

	public void ShowPopup(OnCompleteCallback onCompleteCallback)
	{
		// The callback stays stored after it runs, so a later call to the parameterless ShowPopup
		// reuses it.
		this.onCompleteCallback = onCompleteCallback;
		ShowPopup();
	}

	public void ShowPopup()
	{
		// The show animation plays only in the platform scene. Elsewhere only the texts change.
		if(PritevioPlatform.GetAppManager().IsPlatformScene())
		{
			PopupAnimationController.PageAnimation(gameObject, 0.5f);
			labelGiveMessage.text	= PritevioPlatform.GetLocalizeManager().ReturnId("Pop_msg1_givefrepass_1");
			labelButton.text		= PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
		}
		else
		{
			labelGiveMessage.text	= PritevioPlatform.GetLocalizeManager().ReturnId("Pop_msg1_givefrepass_2");
			labelButton.text		= PritevioPlatform.GetLocalizeManager().ReturnId("Btn_leftepplay");
		}
	}

	public void HidePopup()
	{

	}

	public void ClosePopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	
		if(onCompleteCallback != null)
			onCompleteCallback();

		gameObject.SetActive(false);
	}

	public void SelectCompleteButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		// Does the same as ClosePopup, apart from the sound effect.
		if(onCompleteCallback != null)
			onCompleteCallback();

		gameObject.SetActive(false);
	}

	private void Start () 
	{
	}

}
