/*
 * Runs a quick email sign-up form. It checks the entered email and password formats, asks the
 * server whether the email already has a signup path, creates an "slp" account when it has none,
 * then logs in and hands off to the quick popup manager. The start button enables only when both
 * agreements are checked and both texts are non-empty. strEmail and strPassWord carry the entered
 * values through the asynchronous create and login callbacks. Emails with an existing path get an
 * alert whose login button switches to quick login through LinkUser.
 */
using UnityEngine;
	
public class QuickJoin : MonoBehaviour{
	
	public UIInput inputEmail;	
	public UIInput inputPassWord;	
	
	public CheckBoxController cbTermsAgreeObj;
	public CheckBoxController cbPersonalAgreeObj;
	
	public UIButton btnStart;
	
	private string strEmail = string.Empty;
	private string strPassWord = string.Empty;
	public string signupPath;
	
	public float fTime = 2.0f ;	

	public void ShowPopup(){
		// The page view is logged with the old route, then "Quick Join / " is prefixed to the
		// stored route. Each show adds another prefix, e.g. "Home" becomes "Quick Join / Home",
		// then "Quick Join / Quick Join / Home".
		TapjoyLog.PageView ("Quick Join / " + UserLog.ROUTE_ACCOUNT_JOIN ); //for TapjoyLog
		UserLog.ROUTE_ACCOUNT_JOIN = "Quick Join / "+UserLog.ROUTE_ACCOUNT_JOIN;
		ShowAnimation();
		RefreshUI();
	}
	
	void ShowAnimation()
	{	
		transform.localPosition = Vector3.zero;
		
		// Uses the page animation rather than the popup one, and only in the platform scene.
		if(PritevioPlatform.GetAppManager().IsPlatformScene()){
			PopupAnimationController.PageAnimation(gameObject,0.0f);
		}		
	}
	
	public void ClosePopup()
	{
		// 아마도 Play Sound
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		// Hides the form directly and does not touch the popup stack.
		gameObject.SetActive(false);
	}
	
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
		// Chooses the checkbox by name containment, testing terms first; unlike the member form,
		// no click sound plays here.
		if( checkObj.name.Contains(cbTermsAgreeObj.gameObject.name))
		{
			cbTermsAgreeObj.ChangeCheckBox();
		}	
		else if( checkObj.name.Contains(cbPersonalAgreeObj.gameObject.name))
		{
			cbPersonalAgreeObj.ChangeCheckBox();
		}	

		CheckStartButton ();
	}

	public void CheckStartButton()
	{
		//>> GUEST 계정 가입
		if(cbTermsAgreeObj.bChecked == true && cbPersonalAgreeObj.bChecked == true)
		{
			// The strings start as string.Empty and are set only from the input fields. If either
			// text is empty or either agreement is unchecked, the button stays disabled in
			// normalColor.
			if( strEmail.Length > 0 && strPassWord.Length > 0)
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
	
	public void LinkUser()
	{
		PritevioPlatform.GetQuickPopupManager().QuickLoginShowPopup();
		gameObject.SetActive(false);
	}
	
	public void StartButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		// Email format is checked before password, so only the first failing alert appears. When
		// both pass, the signup path check runs.
		bool email = CheckAccountParameterForm.IsCheckEmail(strEmail);
		bool pass = CheckAccountParameterForm.IsCheckPassword(strPassWord);
		if(email == false){
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().EmailFormErrorAlertPopup();
			return;
		}
		if(pass == false){
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().PasswordFormErrorAlertPopup();
	        return;
		}
		
		PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail,AccountSignupCheckResult);
	}
	private void AccountSignupCheckResult(ApiResultData aRd)
	{
		// signupPath is cleared and set to "slp" only for a new email, which AccountCreate then
		// creates directly. Existing paths offer login through LinkUser, while a failed result or
		// an unknown path does nothing.
		SignupPathCheckResultData checkPath = aRd as SignupPathCheckResultData;
		

		if(!string.IsNullOrEmpty(this.signupPath))
		{
			this.signupPath = null;
		}

		if(checkPath.Success())
		{
			if(checkPath.secession == "y")
			{
				//예외사항 - 최근 탈퇴자는 다시 가입을 진행할 수 없으므로, 가입 불가 메시지를 띄움.

				string bodyMent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
				string btnStr = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
				AlertPopupController.GetAlertPopup().Show(bodyMent,btnStr, FuncCallbackdummy );
			}
			else
			{
				if(checkPath.signup_path == string.Empty)
				{
					this.signupPath = "slp";
					// The result goes to AccountCreateResult, which logs in with the same stored
					// email and password.
					PritevioPlatform.GetAccountManager().GetAccountController().AccountCreate(strEmail,strPassWord,"slp",AccountCreateResult);
				}
				else if(checkPath.signup_path == "slp")
				{	//(비밀번호가 eamil 포맷화 되어있음,이메일 로그인 유도)
					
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
	
	private void AccountCreateResult(ApiResultData pResult)
	{
		// The quick-join flag is set only in the platform scene; the creation log and the login
		// run in either scene.
		if(pResult.Success())
		{
			if( PritevioPlatform.GetAppManager().IsPlatformScene () ){    
				SystemGlobal.isQuickJoin = true;
			}
					
			TapjoyLog.AccountCreate(this.signupPath);
			AccountLogin();
		}
	}

	private void FuncCallbackdummy()
	{
		
	}
	
	private void AccountLogin()
	{
		// The last login argument follows the scene: true in the platform scene, false elsewhere.
		if( PritevioPlatform.GetAppManager().IsPlatformScene () ){    
			PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(strEmail,strPassWord,"slp",AccountLoginResult, true);
		}else{
			PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(strEmail,strPassWord,"slp",AccountLoginResult, false);
		}
	}
	
	private void AccountLoginResult(ApiResultData pResult)
	{
		// On success, the join popup appears first when PromotionEvent returns true. Then
		// CompleteLogin runs, a "refresh" message is broadcast and the form hides. A failed login
		// leaves the form open.
		if(pResult.Success())
		{
			//회원 가입 쿠폰
			if(PritevioPlatform.GetAccountManager().PromotionEvent())
			{
				PritevioPlatform.GetQuickPopupManager().PopupSuccessJoin();
			}
			PritevioPlatform.GetQuickPopupManager().CompleteLogin();

	
			Messenger.Broadcast("refresh");
			gameObject.SetActive(false);
		}
	}
}
