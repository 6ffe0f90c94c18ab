/*
 * Runs an account-withdrawal popup. The leave button stays disabled until the agree checkbox is
 * ticked. Pressing it opens a confirm alert, whose callback sends the secession request. A
 * successful result shows a completion alert, and dismissing that alert logs the account out. init
 * runs on Start and on every enable, so the popup always opens unchecked with the button disabled.
 */
using UnityEngine;

public class PopupMemberLeave : PopupComponent 
{
	public CheckBoxController cbAgree;
	public UIButton btnMemberLeave;
	

	string breakEmail;

	public UIGrid grid;
	
	public override void ShowPopup()
	{
		base.ShowPopup();
		PopupAnimationController.PageAnimation(gameObject, 0);
	}

	public override void HidePopup()
	{
		
	}

	public override void ClosePopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		base.ClosePopup();
	}

    public void SelectMemberLeave()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        string msg = PritevioPlatform.GetLocalizeManager().ReturnId("pop_msg_finishbreak");
        string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
        // The request is not sent here; SendSecessionData runs only as the alert's button
        // callback.
        AlertPopupController.GetAlertPopup().Show(msg, buttonString, SendSecessionData);
    }

    public void SelectCheckBox()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        // The checkbox is toggled first and bChecked is read after, so the button follows the new
        // state. Disabling also sets the default colour to the disabled colour, so the button
        // looks inactive.
        cbAgree.ChangeCheckBox();
        if (cbAgree.bChecked)
        {
            btnMemberLeave.enabled = true;
            btnMemberLeave.ResetDefaultColor();
        }
        else
        {
            btnMemberLeave.enabled = false;
            btnMemberLeave.defaultColor = btnMemberLeave.disabledColor;
        }
    }

    void Start()
    {
        init();
    }

    void OnEnable()
    {
        init();
    }

    void init()
    {
        cbAgree.DeselectCheck();
        btnMemberLeave.enabled = false;
        btnMemberLeave.defaultColor = btnMemberLeave.disabledColor;
    }

    void SendSecessionData()
    {
    	breakEmail = PritevioPlatform.GetAccountManager().GetEmail();
        ApiRequestSecession request = new ApiRequestSecession("none", SecessionResult);
        PritevioPlatform.PostRequest(request); 
    }

    void SecessionResult(ApiResultData pResult)
    {
        // A failed result has no branch, so nothing is shown and the popup stays open.
        if (pResult.Success())
        {
			string msg = PritevioPlatform.GetLocalizeManager().ReturnId("Alert_withraw_finished");
			string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

			AlertPopupController.GetAlertPopup().Show(msg, buttonString, OnBreakComplete);

			// This is logged right after the alert is shown, while the account is still signed in;
			// logout runs only from the alert's callback.
			TapjoyLog.AccountBreak(PritevioPlatform.GetAccountManager().GetSignPathType());
        }
    }

	void OnBreakComplete()
	{
		PritevioPlatform.GetAccountManager().LogoutAccount();
	}
}
