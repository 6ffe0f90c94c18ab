/*
 * Collects an email address and asks the server to send a password reissue mail. The input is
 * cleared on Start and on each ShowPopup. GetEmailText copies the input and enables the send
 * button only while the text is non-empty. SelectPasswordReissue validates the email before
 * calling ForgotPasswordEmail, and SendEmailResult shows an alert whose confirm button closes the
 * popup. AccountLoginResult, when given success, shows a toast with the email and closes the popup
 * after fTime seconds.
 */
using System.Collections;
using UnityEngine;

public class PopupReissuePassword : PageModalComponent
{
    public float fTime;
    private string strEmail = string.Empty;
    public UIInput inputEmail;
    public UIButton btnLogin;

    public override void ShowPopup()
    {
        base.ShowPopup();
        RefreshUI();
    }

    public override void HidePopup()
    {
    }
    
    public override void ClosePopup()
    {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    public void SelectHelp()
    {
        WebviewPlugin.Load(OBBEVOServiceClient.Web.faq);
    }

    public void SelectPasswordReissue()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        // When CheckAccountParameterForm rejects the email, only the form error alert is shown and
        // no request is made.
        bool chkFrom = CheckAccountParameterForm.IsCheckEmail(strEmail);
        if (!chkFrom)
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().EmailFormErrorAlertPopup();
            return;
        }
        PritevioPlatform.GetAccountManager().GetAccountController().ForgotPasswordEmail(strEmail, SendEmailResult);
    }

    void Start()
    {
        RefreshUI();
    }

    private void RefreshUI()
    {
        strEmail = string.Empty;
        inputEmail.value = string.Empty;
        // The send button starts disabled until GetEmailText sees some text.
        btnLogin.enabled = false;
        btnLogin.defaultColor = btnLogin.disabledColor;
    }

    public void GetEmailText()
    {
        strEmail = inputEmail.value;
        CheckReissueButton();
    }

    public void CheckReissueButton()
    {
        if (strEmail.Length > 0)
        {
            btnLogin.enabled = true;
            btnLogin.ResetDefaultColor();
        }
        else
        {
            btnLogin.enabled = false;
            btnLogin.defaultColor = btnLogin.disabledColor;
        }
    }

    /// <summary>
    /// Confirm callback for the result alerts, which closes the popup.
    /// </summary>
    private void FuncCallbackdummy()
    {
        ClosePopup();
    }

    public void SendEmailResult(ApiResultData pResult)
    {

        // Result "0" shows the sent message and "-200018" shows the Renew_info message. Any other
        // code shows nothing and leaves the popup open.
        if (pResult.res == "0")
        {
		string message = PritevioPlatform.GetLocalizeManager().ReturnId("Alert_pw_newpwsent");
		string confirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(message, confirm, FuncCallbackdummy);
        }
        else if(pResult.res == "-200018")
		{
			string message = PritevioPlatform.GetLocalizeManager().ReturnId("Renew_info");
			string confirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
			AlertPopupController.GetAlertPopup().Show(message, confirm, FuncCallbackdummy);
		}
    }

    public void AccountLoginResult(AccountLoginResultData pResult)
    {
        if (pResult.res == "0")
        {
            ToastPopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup1 ToastMessageUserEmailPopup");
            ToastMessageUserEmailPopup userEmailPopup = popup as ToastMessageUserEmailPopup;
            userEmailPopup.SetUserEmail(strEmail);
            ShowEffect();
            ToastPopupController.Show("Popup1 ToastMessageUserEmailPopup");
        }
    }
    private void ShowEffect()
    {
        StartCoroutine("WaitTime");
    }
    /// <summary>
    /// Waits fTime seconds of scaled time, then closes the popup.
    /// </summary>
    private IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(fTime);
        ClosePopup();
    }
}
