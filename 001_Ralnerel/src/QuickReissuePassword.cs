/*
 * Runs the password reissue popup. GetEmailText copies the typed email into strEmail and enables
 * the reissue button only when the text is non-empty. SelectPasswordReissue checks the email
 * format and sends a forgot-password request; the result shows a confirm alert that closes the
 * popup. On a successful login result, AccountLoginResult shows a toast with the email and closes
 * the popup after fTime seconds.
 */
using UnityEngine;
using System.Collections;

public class QuickReissuePassword : MonoBehaviour {

	/// <summary>
	/// Delay in seconds before WaitTime closes the popup after a successful login toast.
	/// </summary>
	public float fTime;

	public UIInput inputEmail;

	public UIButton btnLogin;

	/// <summary>
	/// Last value read from the input; only GetEmailText sets it and RefreshUI clears it.
	/// </summary>
	string strEmail = string.Empty;

	public QuickReissuePassword()
	{
	}

	public void ShowPopup()
	{
		RefreshUI();
	}

	public void ClosePopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		gameObject.SetActive( false );
	}

	public void SelectHelp()
	{
		WebviewPlugin.Load(OBBEVOServiceClient.Web.faq);
	}

	public void SelectPasswordReissue()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		bool bResult = CheckAccountParameterForm.IsCheckEmail( strEmail );
		if (!bResult)
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().EmailFormErrorAlertPopup();
			return;
		}

		// ---------------------------------------
		// 특정 이메일 패스워드 변경 요청
		// ---------------------------------------
		PritevioPlatform.GetAccountManager().GetAccountController().ForgotPasswordEmail( strEmail , new BaseApiRequest.delegateCallBackEvent(SendEmailResult) );
	}

	// Use this for initialization
	void Start () {
		RefreshUI();
	}

	void RefreshUI()
	{
		strEmail = string.Empty;
		inputEmail.value = string.Empty;
		// Both the enabled flag and the default color are set, so the button acts disabled and
		// also looks disabled.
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
		// Any non-empty text enables the button; the email format is checked only when the request
		// is sent.
		if ( strEmail.Length > 0 )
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

	void FuncCallbackdummy()
	{
		ClosePopup();
	}

	public void SendEmailResult(ApiResultData pResult)
	{
		// Only result codes "0" and "-200018" show an alert, each with its own message; any other
		// code shows nothing and leaves the popup open.
		if (pResult.res == "0")
		{
			string strText = PritevioPlatform.GetLocalizeManager().ReturnId("Alert_pw_newpwsent");
			string strBtn = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
			AlertPopupController.GetAlertPopup().Show( strText , strBtn , FuncCallbackdummy );
		}
		else if (pResult.res == "-200018")
		{
			string strText = PritevioPlatform.GetLocalizeManager().ReturnId("Renew_info");
			string strBtn = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
			AlertPopupController.GetAlertPopup().Show( strText , strBtn , FuncCallbackdummy );
		}
	}

	public void AccountLoginResult(AccountLoginResultData pResult)
	{
		if (pResult.res == "0")
		{
			ToastPopupComponent popupComponent = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup1 ToastMessageUserEmailPopup");
			ToastMessageUserEmailPopup mLogin = popupComponent as ToastMessageUserEmailPopup;
			mLogin.SetUserEmail( strEmail );

			ShowEffect();
			ToastPopupController.Show("Popup1 ToastMessageUserEmailPopup");
		}
	}

	void ShowEffect()
	{
		StartCoroutine("WaitTime");
	}

	IEnumerator WaitTime()
	{
		yield return new WaitForSeconds( fTime );
		ClosePopup();
	}

}
