/*
 * Sign-up chooser. Email join opens the form page. Facebook and Google join call their login
 * helpers, keep the returned email and uid as credentials, and ask the server for the email's
 * existing sign-up path. A free email leads to account creation and then login. After a successful
 * login the page waits fTime seconds and closes. email, uidPassword and signupPath are shared
 * across the chained callbacks and are cleared on show, on close and at the start of each Facebook
 * or Google attempt.
 */
using System.Collections;
using UnityEngine;

public class PopupMemberJoin : PageModalComponent {

    public float fTime;
    public string email;
    public string uidPassword;
    public string signupPath = null;

    /// <summary>
    /// Clears the credentials so values from an earlier attempt cannot reach a later create or
    /// login call.
    /// </summary>
    private void SetNull() {
        email = null;
        uidPassword = null;
        signupPath = null;
    }

	public override void ShowPopup()
	{
		base.ShowPopup();
        SetNull();
	}

	public override void HidePopup()
	{
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
        SetNull();
	}

    /// <summary>
    /// Does not clear the fields; the form page keeps its own input state.
    /// </summary>
    public void SelectEmailJoin() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		PageModalController.Show("Popup1_Login_Form", PageModalController.PageFlag.SingleTop);
    }

    public void SelectFaceBookJoin() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        SetNull();

        // The progress indicator is removed first thing in the callback, on success or failure.
        ProgressIndicatorController.Instance.ShowProgressIndicator();
        FacebookLoginHelper.Login(delegate(FBLoginResult res)
        {
            ProgressIndicatorController.Instance.DestroyProgressIndicator();
            if (res.success)
            {
                email = res.email;
                // The helper's uid is stored as the password used for creation and login.
                uidPassword = res.uid;
                signupPath = "facebook";
                PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(email, SignupCheckForNonSlpAccountJoinResult);
            }
            else
            {
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
            }
            DisableSoftKey.DisableNavUI();
        });
    }

    public void SelectGoogleJoin() {
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
        SetNull();

        ProgressIndicatorController.Instance.ShowProgressIndicator();
        // Same flow as Facebook, except the nav UI is disabled before the result branch rather
        // than after it.
        GoogleLoginHelper.Login(delegate (GPLoginResult res)
        {
            ProgressIndicatorController.Instance.DestroyProgressIndicator();
            DisableSoftKey.DisableNavUI();
            if (res.success)
            {
                email = res.email;
                uidPassword = res.uid;
                signupPath = "google";
                PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(email, SignupCheckForNonSlpAccountJoinResult);
            }
            else
            {
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
            }

        });
    }


    /// <summary>
    /// On success, starts the delayed close; a failed login does nothing here.
    /// </summary>
    public void AccountLoginResult(ApiResultData pResult) {
        if (pResult.Success()) {
            ShowEffect();
        }
    }

    private void ShowEffect() {
        StartCoroutine("WaitTime");
    }

    /// <summary>
    /// After fTime seconds, closes the page, which also clears the credentials through SetNull.
    /// </summary>
    private IEnumerator WaitTime() {
        yield return new WaitForSeconds(fTime);
        ClosePopup();
    }
    private void AccountLogin() {
        PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(email, uidPassword, signupPath, AccountLoginResult, true);
    }

    private void AccountCreateResult(CreateAccountResultData pResult) {
        if (pResult.res == "0") {
            TapjoyLog.AccountCreate(signupPath);
            AccountLogin();
        }
        else if (pResult.res == "-200001") {
            #region "person with email already exists"
            string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_already_join_kwemail");
            string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
            string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
            AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, AccountLogin);
            #endregion
        }
    }

    private void FuncCallbackdummy() {
    }

    /// <summary>
    /// Acts only on a successful reply, and secession "y" is checked first. An empty path creates
    /// the account with the helper's email and uid, reporting to AccountCreateResultType. A known
    /// existing path overwrites signupPath with that path and shows an alert whose confirm opens
    /// the login page. Any other path shows the login-failure alert.
    /// </summary>
    private void SignupCheckForNonSlpAccountJoinResult(ApiResultData aRd) {
        SignupPathCheckResultData signupPathCheckResultData = aRd as SignupPathCheckResultData;

        if (signupPathCheckResultData.Success()) {
            if (signupPathCheckResultData.secession == "y") {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
                AlertPopupController.GetAlertPopup().Show(alertStr, okStr, FuncCallbackdummy);
            }
            else if (signupPathCheckResultData.signup_path == string.Empty) {
                PritevioPlatform.GetAccountManager().GetAccountController().NotPasswordLenCheckAccountCreate(email, uidPassword, signupPath, AccountCreateResultType);
            }
            else if (signupPathCheckResultData.signup_path == "facebook") {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_fb");
                string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
                signupPath = "facebook";
                AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, OpenLoginPage);
            }
            else if (signupPathCheckResultData.signup_path == "google") {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_google");
                string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
                signupPath = "google";
                AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, OpenLoginPage);
            }
            else if (signupPathCheckResultData.signup_path == "slp") {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_email");
                string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
                signupPath = "slp";
                AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, OpenLoginPage);
            }
            else {
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
            }
        }
    }

    /// <summary>
    /// Opens the member login page as a single-top modal page; it is the confirm action of the
    /// already-registered alerts.
    /// </summary>
    private void OpenLoginPage() {
        PageModalController.Show("Popup0_Login_MemberLogin", PageModalController.PageFlag.SingleTop);
    }

    /// <summary>
    /// On success, logs in first and then records the creation with signupPath. For code "-200001",
    /// the alert's confirm tries to log in with the same email and uid. Other failures do nothing.
    /// </summary>
    private void AccountCreateResultType(ApiResultData pResult) {
        if (pResult.Success()) {
            AccountLoginOtherType();
            TapjoyLog.AccountCreate(signupPath);
        } else if (pResult.res == "-200001") {
            #region "person with email already exists"
            string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_already_join_kwemail");
            string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
            string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
            AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, AccountLoginOtherType);
            #endregion
        }
    }

    /// <summary>
    /// Logs in with the stored credentials and path, and the reply goes to AccountLoginResult.
    /// </summary>
    private void AccountLoginOtherType() {
        PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(email, uidPassword, signupPath, AccountLoginResult, true);
    }
}
