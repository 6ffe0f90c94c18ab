/*
 * Email login form. Input callbacks copy the fields into strEmail and strPassWord, and the login
 * button is enabled only when both are non-empty. Logging in first checks both formats locally,
 * then asks the server how the email was registered. AccountSignupCheckResult then shows an alert,
 * offers the member login page, or performs the real login. A successful login closes the form
 * after fTime seconds, and showing or closing the form clears the fields and disables the button.
 */
using UnityEngine;
using System.Collections;

public class PopupEmailLogin : PageModalComponent 
{
	public float fTime;
	public UIInput inputEmail;
	public UIInput inputPassWord;
	public UIButton btnLogin;

	private string strEmail = string.Empty;
	private string strPassWord = string.Empty;

	private void RefreshUI()
	{
		strEmail = string.Empty;
		strPassWord = string.Empty;
		inputEmail.value = string.Empty;
		inputPassWord.value = string.Empty;
		btnLogin.enabled = false;
		btnLogin.defaultColor = btnLogin.disabledColor;
		
	}

	private void Start () 
	{

	}

	public override void ShowPopup ()
	{
		base.ShowPopup ();
		RefreshUI();
	}
	
	public override void HidePopup ()
	{

	}
	
	public override void ClosePopup ()
	{
		RefreshUI();
		base.ClosePopup();			
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}
	

	/// <summary>
	/// Reopening the form through ShowPopup clears any typed email and password.
	/// </summary>
	public void SelectHelp()
	{
		ShowPopup();
	}


	//Login
	public void SelectEmailLogin()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		// The email is checked first, so when both are invalid only the email alert shows.
		bool isEmailFlag = CheckAccountParameterForm.IsCheckEmail (strEmail);
		bool isPassWordFalg = CheckAccountParameterForm.IsCheckPassword (strPassWord);

		if (!isEmailFlag) {
						PritevioPlatform.GetPopupManager ().GetUsefulAlertPopup ().EmailFormErrorAlertPopup ();
						return;
				}

		if (!isPassWordFalg) {
						PritevioPlatform.GetPopupManager ().GetUsefulAlertPopup ().PasswordFormErrorAlertPopup ();
						return;
				}

		// Sends the stored strings, which change only through GetEmailText and GetPassWordText,
		// not the live input values.
		PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail, AccountSignupCheckResult);

	}	


	public void SelectPasswordReissue()
	{
		PritevioPlatform.GetQuickPopupManager().ReissuePasswordShowPopup();
	}

	public void GetEmailText()
	{
		strEmail = inputEmail.value;

		CheckLoginButton();
	}

	public void GetPassWordText()
	{
		strPassWord = inputPassWord.value;

		CheckLoginButton();
	}

	public void CheckLoginButton()
	{
		if(strEmail.Length > 0 && strPassWord.Length > 0)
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
	
	private void AccountSignupCheckResult(ApiResultData aRd) 
	{
		SignupPathCheckResultData sign = aRd as SignupPathCheckResultData;
				
		// A failed check, or a signup path not listed below, does nothing.
		if(sign.Success())
		{
			// A withdrawn account is reported before the signup path is looked at.
			if(sign.secession == "y")
			{
				string content = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
				string btnConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
				AlertPopupController.GetAlertPopup().Show(content, btnConfirm, FuncCallbackdummy);
			}
			else if(sign.signup_path == string.Empty)
			{
				string content = PritevioPlatform.GetLocalizeManager().ReturnId("alert_id_noexist");
				string btnConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
				AlertPopupController.GetAlertPopup().Show(content, btnConfirm, FuncCallbackdummy);
			}
			else if(sign.signup_path == "slp")
			{
				// Only "slp" registrations log in here, using the password typed into this form.
				string signupPath = "slp";
				PritevioPlatform.GetAccountManager ().GetAccountController ().AccountLogin (strEmail, strPassWord, signupPath, AccountLoginResult, true);
			}
			else if(sign.signup_path == "google")
			{
				string content = PritevioPlatform.GetLocalizeManager().ReturnId("alert_already_join_google");
				string cancel = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
				string goTo = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
				
				// Cancel does nothing, and the second button opens the member login page.
				AlertPopupController.GetAlertPopup().Show(content, cancel, goTo, FuncCallbackdummy, OpenLoginPage);
			}
			else if(sign.signup_path == "facebook")
			{
				string content = PritevioPlatform.GetLocalizeManager().ReturnId("alert_already_join_facebook");
				string cancel = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
				string goTo = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
				
				AlertPopupController.GetAlertPopup().Show(content, cancel, goTo, FuncCallbackdummy, OpenLoginPage);
			}
		}
	}
	
	private void FuncCallbackdummy()
	{
		
	}
	
	private void OpenLoginPage()
	{
		PageModalController.Show("Popup0_Login_MemberLogin", PageModalController.PageFlag.SingleTop);
	}
	
	public void AccountLoginResult(ApiResultData pResult)
	{
		// A failed login leaves the form open with its fields intact.
		if(pResult.Success())
			ShowEffect();
	}
	
	private void ShowEffect()
	{
		StartCoroutine("WaitTime");
	}
	
	private IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(fTime);
		ClosePopup();
	}
}
