/*
 * Runs the email sign-up form. It keeps the start button disabled until both agreement boxes are
 * ticked and both text fields are non-empty. On start it checks the email and password format
 * locally, then asks the server which sign-up path the email already has. The reply either shows
 * an alert or creates an "slp" account and logs it in. After fTime seconds a promotion popup may
 * appear, and then the form closes. strEmail and strPassWord are shared by these chained callbacks
 * and are cleared whenever the form is enabled or disabled.
 */
using System.Collections;
using UnityEngine;

public class PopupLoginForm : PageModalComponent
{
    /// <summary>
    /// Seconds that WaitTime waits after a successful login before it closes the form.
    /// </summary>
    public float fTime;
    public UIInput inputEmail;
    public UIInput inputPassWord;
    public CheckBoxController cbAllAgreeObj;
    public CheckBoxController cbTermsAgreeObj;
    public CheckBoxController cbPersonalAgreeObj;
    public UIButton btnStart;
    /// <summary>
    /// Path of the current sign-up attempt. It is cleared at the start of every signup-check reply
    /// and set to "slp" only just before account creation, so AccountCreateResult logs that value.
    /// </summary>
    public string signupPath = null;

    /// <summary>
    /// Copies of the input values taken by GetEmailText and GetPassWordText. StartButton and the
    /// account calls read these copies, not the input widgets.
    /// </summary>
    private string strEmail = string.Empty;
    private string strPassWord = string.Empty;

    public override void ShowPopup()
    {
        base.ShowPopup();
    }

    public override void HidePopup()
    {
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    /// <summary>
    /// The email is checked first, so when both the email and the password are malformed only the
    /// email alert appears. The server check is sent only when both pass, and its reply goes to
    /// AccountSignupCheckResult.
    /// </summary>
    public void StartButton()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        bool IsCheckEmail = CheckAccountParameterForm.IsCheckEmail(strEmail);
        bool IsCheckPassword = CheckAccountParameterForm.IsCheckPassword(strPassWord);

        if (!IsCheckEmail)
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().EmailFormErrorAlertPopup();
        }
        else if (!IsCheckPassword)
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().PasswordFormErrorAlertPopup();
        }
        else
        {
            PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(strEmail, AccountSignupCheckResult);
        }
    }

    /// <summary>
    /// Declared with new because it hides a Start member of the base class. The same reset also
    /// runs on every enable and disable, so a reopened form always starts blank with the button
    /// off.
    /// </summary>
    private new void Start()
    {
        ResetView();
    }

    private void OnEnable()
    {
        ResetView();
    }

    private void OnDisable()
    {
        ResetView();
    }

    /// <summary>
    /// Clears the stored strings and both inputs, unticks all three boxes, and disables start with
    /// the disabled color. CheckStartButton brings the normal color back through ResetDefaultColor.
    /// </summary>
    private void ResetView()
    {
        strEmail = string.Empty;
        strPassWord = string.Empty;

        cbAllAgreeObj.DeselectCheck();
        cbTermsAgreeObj.DeselectCheck();
        cbPersonalAgreeObj.DeselectCheck();

        inputEmail.value = string.Empty;
        inputPassWord.value = string.Empty;

        btnStart.enabled = false;
        btnStart.defaultColor = btnStart.disabledColor;
    }

    /// <summary>
    /// Copies the email input into strEmail and re-evaluates the start button. GetPassWordText does
    /// the same for the password.
    /// </summary>
    public void GetEmailText()
    {
        strEmail = inputEmail.value;
        CheckStartButton();
    }

    public void GetPassWordText()
    {
        strPassWord = inputPassWord.value;
        CheckStartButton();
    }

    public void SelectUserAgreement()
    {
        WebviewPlugin.Load(OBBEVOServiceClient.Web.term);
    }

    public void SelectProtectivePolicy()
    {
        WebviewPlugin.Load(OBBEVOServiceClient.Web.privacy);
    }

    /// <summary>
    /// Finds the pressed box by name containment, tested in the order all, terms, personal, so a
    /// name that contains several of these names goes to the first match. Toggling "all" forces
    /// both other boxes to its new state, and CheckStartButton then recomputes "all" from the two.
    /// </summary>
    public void AgreeCheckBox(GameObject checkObj)
    {
        if (checkObj.name.Contains(cbAllAgreeObj.gameObject.name))
        {
            cbAllAgreeObj.ChangeCheckBox();
            if (cbAllAgreeObj.bChecked)
            {
                cbTermsAgreeObj.SelectCheck();
                cbPersonalAgreeObj.SelectCheck();
            }
            else
            {
                cbTermsAgreeObj.DeselectCheck();
                cbPersonalAgreeObj.DeselectCheck();
            }
        }
        else if (checkObj.name.Contains(cbTermsAgreeObj.gameObject.name))
        {
            cbTermsAgreeObj.ChangeCheckBox();
        }
        else if (checkObj.name.Contains(cbPersonalAgreeObj.gameObject.name))
        {
            cbPersonalAgreeObj.ChangeCheckBox();
        }
        CheckStartButton();
    }

    /// <summary>
    /// The "all" box mirrors the other two: it is ticked only when terms and personal are both
    /// ticked. Start is enabled only when both boxes are ticked and both strings are non-empty. For
    /// example, both ticked with email "a" and password "" leaves it disabled. Only length is
    /// tested here; format is checked in StartButton.
    /// </summary>
    public void CheckStartButton()
    {
        if (cbTermsAgreeObj.bChecked && cbPersonalAgreeObj.bChecked)
        {
            cbAllAgreeObj.SelectCheck();

            if (strEmail.Length > 0 && strPassWord.Length > 0)
            {
                btnStart.enabled = true;
                btnStart.ResetDefaultColor();
            }
            else
            {
                btnStart.enabled = false;
                btnStart.defaultColor = btnStart.disabledColor;
            }
        }
        else
        {
            cbAllAgreeObj.DeselectCheck();
            btnStart.enabled = false;
            btnStart.defaultColor = btnStart.disabledColor;
        }
    }

    /// <summary>
    /// Handles the sign-up path check. Only res "0" is acted on; any other result does nothing.
    /// secession "y" is checked first and shows an alert. An empty signup_path means the email is
    /// free, so the account is created. "slp", "google" or "facebook" means the email is already
    /// registered, and the alert's second button opens the login page. Any other path value does
    /// nothing.
    /// </summary>
    private void AccountSignupCheckResult(ApiResultData aRd)
    {
        SignupPathCheckResultData signupPathCheckResultData = aRd as SignupPathCheckResultData;

        if (!string.IsNullOrEmpty(signupPath))
            signupPath = null;
        if (signupPathCheckResultData.res == "0")
        {
            if (signupPathCheckResultData.secession == "y")
            {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_breakacount");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
                AlertPopupController.GetAlertPopup().Show(alertStr, okStr, FuncCallbackdummy);
            }
            else if (signupPathCheckResultData.signup_path == string.Empty)
            {
                signupPath = "slp";
                PritevioPlatform.GetAccountManager().GetAccountController().AccountCreate(strEmail, strPassWord, "slp", AccountCreateResult);
            }
            else if (signupPathCheckResultData.signup_path == "slp")
            {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_email");
                string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
                AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, OpenLoginPage);
            }
            else if (signupPathCheckResultData.signup_path == "google")
            {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_google");
                string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
                AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, OpenLoginPage);
            }
            else if (signupPathCheckResultData.signup_path == "facebook")
            {
                string alertStr = PritevioPlatform.GetLocalizeManager().ReturnId("alert_join_already_fb");
                string cancelStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
                string okStr = PritevioPlatform.GetLocalizeManager().ReturnId("btn_gotologin");
                AlertPopupController.GetAlertPopup().Show(alertStr, cancelStr, okStr, FuncCallbackdummy, OpenLoginPage);
            }
        }
    }

    /// <summary>
    /// Opens the member login page as a single-top modal page. It is the confirm action of the
    /// already-registered alerts.
    /// </summary>
    private void OpenLoginPage()
    {
        PageModalController.Show("Popup0_Login_MemberLogin", PageModalController.PageFlag.SingleTop);
    }

    /// <summary>
    /// On success, logs the creation with signupPath and logs in with the same email and password
    /// under "slp". Failure does nothing.
    /// </summary>
    private void AccountCreateResult(ApiResultData pResult)
    {
        if (pResult.Success())
        {
            TapjoyLog.AccountCreate(signupPath);
            AccountLogin();
        }
    }

    private void FuncCallbackdummy()
    {
    }

    private void AccountLogin()
    {
        PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin(strEmail, strPassWord, "slp", AccountLoginResult, true);
    }

    private void AccountLoginPageOpen()
    {
        PritevioPlatform.GetPopupManager().PopupShowEvent("Popup0_Login_MemberLogin");
    }

    private void AccountLoginResult(ApiResultData pResult)
    {
        if (pResult.Success())
        {
            ShowEffect();
        }
    }

    /// <summary>
    /// Starts WaitTime by its name.
    /// </summary>
    private void ShowEffect()
    {
        StartCoroutine("WaitTime");
    }

    /// <summary>
    /// After fTime seconds, activates and shows the reward popup only if PromotionEvent returns
    /// true. The form closes in either case.
    /// </summary>
    private IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(fTime);
        
        //이벤트 팝업 관련 코드
        if (PritevioPlatform.GetAccountManager().PromotionEvent())
        {
            GameObject popup = PritevioPlatform.GetQuickPopupManager().RewardPromoObj;
            popup.SetActive(true);
            PopupEventTicket promo = popup.GetComponent<PopupEventTicket>();
            promo.ShowPopup();
        }

        ClosePopup();
    }
}
