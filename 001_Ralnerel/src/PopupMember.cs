/*
 * Drives a sign-up form that creates an account either by email and password or through Facebook
 * or Google login, then logs the new account in. Field edits and agreement toggles feed
 * CheckStartButton, which enables the start button only when both agreements are checked and both
 * texts are non-empty. Each path first asks the server for the email's existing signup path. An
 * empty path starts account creation, a known path shows an alert that offers login, and a
 * secession flag of "y" shows a blocking message. strEmail, strPassWord and signupPath are shared
 * across these asynchronous callbacks and hold the values used for creation and the later login,
 * so they must stay unchanged until the chain ends.
 */
using UnityEngine;

//Facebook Google Other

	
public class PopupMember : MonoBehaviour {
	
	public UIInput inputEmail;	
	public UIInput inputPassWord;	
	
	public CheckBoxController cbTermsAgreeObj;
	public CheckBoxController cbPersonalAgreeObj;
	
	public UIButton btnStart;
	
	/// <summary>
	/// Filled from the input fields on the email path, or from the social login result (email and
	/// uid) on the social paths. The create and login callbacks read them again.
	/// </summary>
	private string strEmail = string.Empty;
	private string strPassWord = string.Empty;
	/// <summary>
	/// Holds "slp", "facebook", "google" or null. It is passed to the account-created log and, on
	/// the social paths, to account creation and login.
	/// </summary>
	public string signupPath;
	
	public float fTime = 2.0f ;	
	
	/// <summary>
	/// Called before each social login so values from an earlier attempt are not carried into it.
	/// </summary>
	void SetNull(){
		strEmail = null;
		strPassWord = null;
		signupPath = null;		
	}	
	
	/// <summary>
	/// Logs the page view and screen, places and animates the form, then resets it. RefreshUI
	/// leaves the start button disabled until CheckStartButton enables it.
	/// </summary>
	public void ShowPopup(){
		TapjoyLog.PageView ("GUEST JOIN");
		GASendLog.SendScreen ("signup_form", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
		ShowAnimation();
		RefreshUI();
	}
	
	void ShowAnimation()
	{	
		transform.localPosition = Vector3.zero;
		
		// The popup animation plays only in the platform scene; elsewhere the form is only placed
		// at the local origin.
		if(PritevioPlatform.GetAppManager().IsPlatformScene()){
			PopupAnimationController.PopupAnimation(this.gameObject,0.0f);
		}
	}
	
	public void ClosePopup()
	{
		// 아마도 Play Sound
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		Close();
	}
	
	private void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Resets both stored strings and the input fields and unchecks both agreements, so a reopened
	/// form starts empty.
	/// </summary>
	void RefreshUI()
	{
		strEmail = string.Empty;
		strPassWord = string.Empty;
		
		//>> GUEST 계정 가입
		cbTermsAgreeObj.DeselectCheck();
		cbPersonalAgreeObj.DeselectCheck();
		//<<
		
		inputEmail.value = string.Empty;
		inputPassWord.value = string.Empty;
		btnStart.enabled = false;
		btnStart.defaultColor = OBBEVOColor.normalColor;
	}
	
	/// <summary>
	/// Used as input change handlers: each copies its field into the stored string and rechecks the
	/// button.
	/// </summary>
	public void GetEmailText()
	{
		strEmail =  inputEmail.value;
		CheckStartButton ();
	}
	public void GetPassWordText()
	{
		strPassWord = inputPassWord.value;
		CheckStartButton ();
	}
	
	public void SelectUserAgreement()
	{
		WebviewPlugin.Load(OBBEVOServiceClient.Web.term);
	}
	
	public void SelectProtectivePolicy()
	{
		WebviewPlugin.Load(OBBEVOServiceClient.Web.privacy);
	}
	
	public void AgreeCheckBox(GameObject checkObj)
	{	
		// Picks the checkbox whose name is contained in the clicked object's name, testing terms
		// first. A name that matches neither only plays the sound and rechecks.
		if( checkObj.name.Contains(cbTermsAgreeObj.gameObject.name))
		{
			cbTermsAgreeObj.ChangeCheckBox();
		}	
		else if( checkObj.name.Contains(cbPersonalAgreeObj.gameObject.name))
		{
			cbPersonalAgreeObj.ChangeCheckBox();
		}	
		
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		CheckStartButton ();
	}

	/// <summary>
	/// Example: both boxes checked, email "a" and empty password gives a disabled button in
	/// normalColor; filling the password enables it in iconColor03. If either box is unchecked, the
	/// button is disabled whatever the text.
	/// </summary>
	public void CheckStartButton()
	{
		//>> GUEST 계정 가입
		
		if(cbTermsAgreeObj.bChecked == true && cbPersonalAgreeObj.bChecked == true)
		{
			if( !string.IsNullOrEmpty(strEmail) && !string.IsNullOrEmpty(strPassWord))
			{
				btnStart.enabled = true;
				btnStart.defaultColor = OBBEVOColor.iconColor03;
			}
			else{
				btnStart.enabled = false;
				btnStart.defaultColor = OBBEVOColor.normalColor;
			}
		}
		else
		{
			btnStart.enabled = false;
			btnStart.defaultColor = OBBEVOColor.normalColor;
		}
		
		//<<
	}
	/// <summary>
	/// Logs the event, opens the quick login popup and hides this form.
	/// </summary>
	public void SelectLogin()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		GASendLog.SendEvent (GATYPE.EVENT.LABEL.login,	string.Empty, string.Empty, GASendLog.GetBaseScreen (), string.Empty, string.Empty, string.Empty,false);
		PritevioPlatform.GetQuickPopupManager().QuickLoginShowPopup();
		this.Close();
	}
	
	public void StartButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		// Format checks run before any server call. The email alert comes first, so a bad email
		// with a bad password shows only the email alert.
		bool email = CheckAccountParameterForm.IsCheckEmail(strEmail);
		bool pass = CheckAccountParameterForm.IsCheckPassword(strPassWord);
		PDebug.Log (" email : " + email);
		PDebug.Log (" pass : " + pass);
		if(email == false){
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().EmailFormErrorAlertPopup();
			return;
		}
		if(pass == false){
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().PasswordFormErrorAlertPopup();
	        return;
		}
		if(email && pass)
		{
			// The signup path check is asynchronous and AccountSignupCheckResult continues the
			// flow, so the "Success" log after it only means the request was sent.
			GASendLog.SendEvent (GATYPE.EVENT.LABEL.signup_slp,string.Empty,string.Empty,GASendLog.GetBaseScreen (), string.Empty, string.Empty, string.Empty,false);
			
			// 가입
			PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail,AccountSignupCheckResult);
			PDebug.Log("Success");
		}
		else{
			Debug.Log("error form");
			return;
		}
	}
	
	#region AccountCreate Form
	private void AccountSignupCheckResult(ApiResultData aRd)
	{
		// signupPath is cleared first and set to "slp" only when the email has no prior signup, so
		// the other branches leave it null. A failed result does nothing, and a signup_path other
		// than empty, slp, google or facebook shows no popup.
		SignupPathCheckResultData checkPath = aRd as SignupPathCheckResultData;
		
		if(!string.IsNullOrEmpty(this.signupPath))
		{
			this.signupPath = null;
		}

		if(checkPath.Success())
		{
			// A secession flag of "y" stops sign-up with a one-button alert whose callback does
			// nothing.
			if(checkPath.secession == "y")
			{
				string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
				string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
				AlertPopupController.GetAlertPopup().Show(bodyMent,btnStr, FuncCallbackdummy );
			}
			else
			{
				if(checkPath.signup_path == string.Empty)
				{
					this.signupPath = "slp";
					// Creates the email account through GuestMemberJoin with the stored email and
					// password; GuestMemberChangeEmailId takes the result.
					PritevioPlatform.GetAccountManager().GetAccountController().GuestMemberJoin(strEmail,strPassWord,GuestMemberChangeEmailId);
				}
				else if(checkPath.signup_path == "slp")
				{	//(비밀번호가 eamil 포맷화 되어있음,이메일 로그인 유도)
					
					// Each existing-account case shows a two-button alert: cancel does nothing,
					// and the login button runs LinkUser.
					string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_email");
					string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
					string btnLogin = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
					AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, btnLogin, FuncCallbackdummy , LinkUser);
					
				}
				else if(checkPath.signup_path == "google")
				{	//(가입 이력이 google 입니다, 로그인 유도)
					string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_google");
					string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
					string btnLogin = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
					AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, btnLogin, FuncCallbackdummy , LinkUser);	
				}
				else if(checkPath.signup_path == "facebook")
				{	//(가입 이력이 facebook 입니다,로그인 유도)
					string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_fb");
					string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
					string btnLogin = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
					AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, btnLogin, FuncCallbackdummy , LinkUser);
				}
			}
		}
	}
	
	private void GuestMemberChangeEmailId(ApiResultData pResult)
	{
		// On success, logs creation with signupPath ("slp" on this path) and a MEMBER registration
		// event, then logs in with the same email and password. A failure ends the chain with no
		// message.
		if(pResult.Success())
		{
			TapjoyLog.AccountCreate(signupPath);
			FBLog.AppEvent("CompletedRegistration", 0f, "RegistrationMethod", "MEMBER");
			AccountLogin();
		}
	}

	/// <summary>
	/// Empty callback for alert buttons that need no follow-up action.
	/// </summary>
	private void FuncCallbackdummy()
	{
	}
	
	private void AccountLogin()
	{
		// Always passes "slp" and true, whatever signupPath holds.
		PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(strEmail,strPassWord,"slp",AccountLoginResult, true);
	}
	
	public void AccountLoginResult(ApiResultData aRd)
	{
		// Shared by the email and social paths. On success it calls LogoutAccountOnlyData before
		// saving the login values returned in the result, then hides the form and moves the flow
		// to account_info. A failed login leaves the form open.
		AccountLoginResultData accountData =aRd as AccountLoginResultData;

		if(accountData.Success())
		{
			PritevioPlatform.GetAccountManager().LogoutAccountOnlyData();
			PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref(accountData.email,accountData.password,accountData.signupPath,accountData.accountId,accountData.accessToken);
			gameObject.SetActive(false);
			
			PritevioPlatform.GetFlowController().NextFlow(FlowName.account_info);
			
		}
	}
	#endregion
	
	
	#region Facebook Join
	public void FacebookJoin()
	{
		// Logs the event, nulls the stored values and shows a progress indicator before the
		// Facebook login helper runs. Its callback removes the indicator. On success it uses the
		// returned email as strEmail and the uid as strPassWord, then runs the same signup path
		// check as the email form, routed to SignupCheckForNonSlpAccountJoinResult.
		GASendLog.SendEvent (GATYPE.EVENT.LABEL.signup_fb,string.Empty,string.Empty,GASendLog.GetBaseScreen (), string.Empty, string.Empty, string.Empty,false);

		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		SetNull();
		
		ProgressIndicatorController.Instance.ShowProgressIndicator();

		FacebookLoginHelper.Login(delegate(FBLoginResult res) 
		{
			ProgressIndicatorController.Instance.DestroyProgressIndicator();
		
			if(res.success)
         	{
				strEmail = res.email;
				strPassWord = res.uid;
				signupPath = "facebook";
				
				PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail, SignupCheckForNonSlpAccountJoinResult);
			}
			else
			{
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
			}
		
			// Runs after either outcome of the login callback.
			DisableSoftKey.DisableNavUI();
		});
	}
	
	public void GoogleJoin()
	{
		// Same flow as FacebookJoin but with Google login; here DisableNavUI runs before the
		// result is checked.
		GASendLog.SendEvent (GATYPE.EVENT.LABEL.signup_google, string.Empty, string.Empty, GASendLog.GetBaseScreen (), string.Empty, string.Empty, string.Empty,false);

		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		SetNull();

		ProgressIndicatorController.Instance.ShowProgressIndicator();

		GoogleLoginHelper.Login(delegate(GPLoginResult res) 
		{
			ProgressIndicatorController.Instance.DestroyProgressIndicator();
			DisableSoftKey.DisableNavUI();

			if(res.success)
			{
				strEmail = res.email;
				strPassWord = res.uid;
				signupPath = "google";
				
				PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail, SignupCheckForNonSlpAccountJoinResult);
			}
			else
			{
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
			}
		});
	}
	
	private void SignupCheckForNonSlpAccountJoinResult(ApiResultData aRd)
	{
		// An empty path creates the account with NotPasswordLenCheckAccountCreate, passing the uid
		// as password and the signupPath set by the join method. A known path overwrites
		// signupPath with that path and offers login. Any other value shows the login-fail alert,
		// and a failed result does nothing.
		SignupPathCheckResultData checkPath = aRd as SignupPathCheckResultData;
		
		if(checkPath.Success())
		{
			if(checkPath.secession == "y")
			{//예외사항 - 최근 탈퇴자는 다시 가입을 진행할 수 없으므로, 가입 불가 메시지를 띄움.
				string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
				string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
				AlertPopupController.GetAlertPopup().Show(bodyMent,btnStr, FuncCallbackdummy );				
			}
			else
			{
				if(checkPath.signup_path == string.Empty)
				{
					PritevioPlatform.GetAccountManager().GetAccountController().NotPasswordLenCheckAccountCreate(strEmail,strPassWord,this.signupPath,AccountCreateResultType);
				}
				else if(checkPath.signup_path == "facebook")
				{
					string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_fb");
					string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
					string btnLogin = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
					// Example: joining with Google for an email registered through Facebook leaves
					// signupPath as "facebook" after this alert.
					this.signupPath = "facebook";
					AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, btnLogin, FuncCallbackdummy , LinkUser);
				}
				else if(checkPath.signup_path == "google")
				{
					string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_google");
					string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
					string btnLogin = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
					this.signupPath = "google";
					AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, btnLogin, FuncCallbackdummy , LinkUser);	
				}
				else if(checkPath.signup_path == "slp")
				{
					string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_email");
					string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
					string btnLogin = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
					this.signupPath = "slp";
					AlertPopupController.GetAlertPopup().Show(bodyMent, btnStr, btnLogin, FuncCallbackdummy , LinkUser);
				}
				else
				{
					PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
				}
			}
		}
	}
	
	public void LinkUser()
	{
		// Login target for every existing-account alert: opens quick login and hides this form.
		PritevioPlatform.GetQuickPopupManager().QuickLoginShowPopup();
		gameObject.SetActive(false);
	}
	
	private void AccountCreateResultType(ApiResultData pResult)
	{
		// Starts the login first, then logs the creation. The registration event label follows
		// signupPath: "FB" for facebook, "GOOGLE" for google, and no event otherwise.
		if(pResult.Success())
		{
			AccountLoginOtherType();
			TapjoyLog.AccountCreate(signupPath);
			if (signupPath == "facebook") {
				FBLog.AppEvent("CompletedRegistration", 0f, "RegistrationMethod", "FB");
			} else if (signupPath == "google") {
				FBLog.AppEvent("CompletedRegistration", 0f, "RegistrationMethod", "GOOGLE");
			}
		}
	}
	
	private void AccountLoginOtherType()
	{
		// Unlike AccountLogin, this passes the stored signupPath instead of "slp".
		PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(strEmail,strPassWord,signupPath,AccountLoginResult, true);
	}
	#endregion
}
