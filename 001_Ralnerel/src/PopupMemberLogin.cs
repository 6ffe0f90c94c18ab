/*
 * Runs the login popup. Email login and member join open other modal pages. Each social login runs
 * the provider's login, then asks the account controller which signup path the email is registered
 * under, and logs in only when that path matches the provider. The email, uid and signupPath
 * fields carry data from the provider callback to the signup-check callback; Reset clears them
 * when the popup opens or closes and when a new login starts. A successful account login closes
 * the popup after fTime seconds.
 */
using UnityEngine;
using System.Collections;

public class PopupMemberLogin : PageModalComponent
{
    /// <summary>
    /// Delay in seconds, used by WaitTime, between a successful account login and the popup
    /// closing.
    /// </summary>
    public float fTime;
    public string email;
    /// <summary>
    /// Holds the provider uid, which AccountLogin receives in its password position.
    /// </summary>
    public string uidPassword;
    public string signupPath;

    void Reset()
    {
        email = null;
        uidPassword = null;
        signupPath = null;
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        Reset();
    }

    public override void HidePopup()
    {
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
        Reset();
    }

    //도움말.
    public void SelectHelp()
    {
        WebviewPlugin.Load(OBBEVOServiceClient.Web.faq);
    }

    public void SelectEmailLogin()
    {
        Reset();
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        PageModalController.Show("Popup0_Login_EmailLogin_Form", PageModalController.PageFlag.SingleTop);
    }

    //facebook
    public void SelectFaceBookLogin()        
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        Reset();
        ProgressIndicatorController.Instance.ShowProgressIndicator();
        FacebookLoginHelper.Login( (FBLoginResult res) => 
		{
			// The progress indicator is removed first thing in the callback, on both success and
			// failure.
			ProgressIndicatorController.Instance.DestroyProgressIndicator();
            if( res.success )
            {
                email = res.email;
                uidPassword = res.uid;
                signupPath = "facebook";
                PritevioPlatform.GetAccountManager().GetAccountController()
                    .SignupPathCheck(email, FacebookAccountSignupCheckResult);
            }
            else
            {
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();

            }
            DisableSoftKey.DisableNavUI();

            
        });
    }

    //google
    public void SelectGoogleLogin()
    {

        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        Reset();
        GoogleLoginHelper.Logout();
        
        ProgressIndicatorController.Instance.ShowProgressIndicator();
        GoogleLoginHelper.Login( (GPLoginResult res) =>
		{
			ProgressIndicatorController.Instance.DestroyProgressIndicator();
            DisableSoftKey.DisableNavUI();

            if( res.success )
            {
                email = res.email;
                uidPassword = res.uid;
                signupPath = "google";
                PritevioPlatform.GetAccountManager().GetAccountController()
                    .SignupPathCheck(email, GoogleAccountSignupCheckResult);
            }
            else
            {
            	PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().LoginFailAlertPopup();
            }
            
        });
    }

    void GoogleAccountSignupCheckResult(ApiResultData aRd)
    {
        SignupPathCheckResultData result = aRd as SignupPathCheckResultData;

        // This check compares the res field with "0" instead of calling Success(). Any other value
        // shows nothing and leaves the popup open.
        if (result.res == "0")
        {
            // A secession flag of "y" blocks login with a notice, whatever path the email was
            // registered under.
            if (result.secession == "y")
            {
                string noticeMsg = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");

                string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
                AlertPopupController.GetAlertPopup().Show(noticeMsg, buttonString, FuncCallbackdummy);
            }
            else
            {
                // Login goes ahead only when the email was registered through google. For example,
                // an email that signed up through facebook gets the gmail-wrong alert instead.
                if (result.signup_path == "google")
                {
                    signupPath = "google";
                    PritevioPlatform.GetAccountManager().GetAccountController()
                        .AccountLogin(email, uidPassword, signupPath, AccountLoginResult, true);
                }
                else
                {
                    string noticeMsg = PritevioPlatform.GetLocalizeManager().ReturnId("Alert_login_gmailwrong");

                    string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
                    AlertPopupController.GetAlertPopup().Show(noticeMsg, buttonString, FuncCallbackdummy);
                }
            }
        }
    }

    void FacebookAccountSignupCheckResult(ApiResultData aRd)
    {
        SignupPathCheckResultData result = aRd as SignupPathCheckResultData;

        // Same flow as the Google check, but gated on Success(); an unsuccessful check does
        // nothing.
        if (result.Success())
        {
            if (result.secession == "y")
            {
                string noticeMsg = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
                string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
                AlertPopupController.GetAlertPopup().Show(noticeMsg, buttonString, FuncCallbackdummy);
            
            }
            else
            {
                if (result.signup_path == "facebook")
                {
                    signupPath = "facebook";
                    PritevioPlatform.GetAccountManager().GetAccountController()
                        .AccountLogin(email, uidPassword, signupPath, AccountLoginResult, true);
                }
                else
                {
                    string noticeMsg = PritevioPlatform.GetLocalizeManager().ReturnId("Alert_login_facebookwrong");
                    string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
                    AlertPopupController.GetAlertPopup().Show(noticeMsg, buttonString, FuncCallbackdummy);

                }

            }
        }
    }
    /// <summary>
    /// Empty callback for alerts that need no action when dismissed.
    /// </summary>
    private void FuncCallbackdummy()
    {
    }
    //facebook end

    //google end





    //회원가입.
    public void SelectMemberJoin()
    {
        // Records the entry point of the join flow before the join page opens.
        UserLog.ROUTE_ACCOUNT_JOIN = "Login Popup";
        PageModalController.Show("Popup0_Login_MemberJoin", PageModalController.PageFlag.SingleTop);
    }

    /// <summary>
    /// Both social checks pass this as the login callback. A failed login leaves the popup open
    /// with no message from here.
    /// </summary>
    public void AccountLoginResult(ApiResultData pResult)
    {
        if (pResult.Success())
        {
            ShowEffect();
        }
    }

    void ShowEffect()
    {
        // The coroutine is started by its name as a string, so renaming WaitTime breaks this call
        // without a compile error.
        StartCoroutine("WaitTime");
    }

    IEnumerator WaitTime()
    {
        // For example, with fTime 1.5 the popup closes 1.5 seconds after login succeeds;
        // ClosePopup also calls Reset.
        yield return new WaitForSeconds(fTime);
		ClosePopup();
    }
}
