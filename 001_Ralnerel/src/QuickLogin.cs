using UnityEngine;

// Quick 로그인 팝업 (QuickJoin 의 로그인 짝)
public class QuickLogin : MonoBehaviour
{
	public UIInput inputEmail;
	public UIInput inputPassWord;

	public UIButton btnLogin;

	private string strEmail = string.Empty;
	private string strPassWord = string.Empty;

	public void ShowPopup()
	{
		transform.localPosition = Vector3.zero;

		if (PritevioPlatform.GetAppManager().IsPlatformScene())
		{
			PopupAnimationController.PageAnimation(gameObject, 0.0f);
		}

		RefreshUI();
	}

	public void ClosePopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		gameObject.SetActive(false);
	}

	void RefreshUI()
	{
		strEmail = string.Empty;
		strPassWord = string.Empty;

		inputEmail.value = string.Empty;
		inputPassWord.value = string.Empty;
		btnLogin.enabled = false;
		btnLogin.defaultColor = OBBEVOColor.normalColor;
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

	void CheckLoginButton()
	{
		if (strEmail.Length > 0 && strPassWord.Length > 0)
		{
			btnLogin.enabled = true;
			btnLogin.defaultColor = OBBEVOColor.iconColor03;
		}
		else
		{
			btnLogin.enabled = false;
			btnLogin.defaultColor = OBBEVOColor.normalColor;
		}
	}

	public void StartButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		if (CheckAccountParameterForm.IsCheckEmail(strEmail) == false)
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().EmailFormErrorAlertPopup();
			return;
		}

		if (CheckAccountParameterForm.IsCheckPassword(strPassWord) == false)
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().PasswordFormErrorAlertPopup();
			return;
		}

		PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail, AccountSignupCheckResult);
	}

	private void AccountSignupCheckResult(ApiResultData aRd)
	{
		SignupPathCheckResultData checkPath = aRd as SignupPathCheckResultData;

		if (checkPath.Success() == false)
			return;

		string content = null;

		if (checkPath.secession == "y")
		{
			content = "alert_join_breakacount";
		}
		else if (checkPath.signup_path == "slp")
		{
			bool toastMessage = PritevioPlatform.GetAppManager().IsPlatformScene();
			PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(strEmail, strPassWord, "slp", AccountLoginResult, toastMessage);
			return;
		}
		else if (checkPath.signup_path == "google")
		{
			content = "alert_already_join_google";
		}
		else if (checkPath.signup_path == "facebook")
		{
			content = "alert_already_join_facebook";
		}
		else
		{
			content = "alert_id_noexist";
		}

		string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId(content);
		string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
		AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, null);
	}

	private void AccountLoginResult(ApiResultData pResult)
	{
		if (pResult.Success())
		{
			PritevioPlatform.GetQuickPopupManager().CompleteLogin();

			Messenger.Broadcast("refresh");
			gameObject.SetActive(false);
		}
	}
}
