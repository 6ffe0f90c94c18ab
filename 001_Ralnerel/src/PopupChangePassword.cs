/*
 * Changes the login password after a chain of local checks. SelectChangePassword reads the three
 * inputs, checks the format of each with CheckAccountParameterForm, and works out the current
 * password. It then requires the old entry to match the current password, the new entry to match
 * its confirmation, and the new password to differ from the current one; each failure shows a
 * localized alert and stops. Only then is the change sent. On success, PwChangeResult stores the
 * new password in the Ralnerel account manager and PlayerPrefs, shows a toast and an alert, and
 * closes. The change button stays disabled while any field is empty.
 */
using UnityEngine;

public class PopupChangePassword : PopupComponent
{
    public UIInput valueOldPassword;

    public UIInput valueNewPassword;

    public UIInput valueCheckNewPassword;

    public UIButton uiBtnChange;

    /// <summary>
    /// Filled in SelectChangePassword and sent as the old password in the change request.
    /// </summary>
    string currentPassword;
 
    string strOldPassword = string.Empty;
    string strNewPassword = string.Empty;
    string strCheckNewPassword = string.Empty;
    

    /// <summary>
    /// Empty callback handed to alerts that need no action on confirm.
    /// </summary>
    void FuncCallbackdummy()
    {
        
    }


    public override void ShowPopup()
    {
        base.ShowPopup();
        PopupAnimationController.PageAnimation(gameObject, 0);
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

    void Start()
    {
        RefreshUI();
    }


    /// <summary>
    /// Clears all three inputs and disables the change button; runs from Start and again on every
    /// ShowPopup.
    /// </summary>
    public void RefreshUI()
    {
        strOldPassword = string.Empty;
        strNewPassword = string.Empty;
        strCheckNewPassword = string.Empty;
        
        valueOldPassword.value = strOldPassword;
        valueNewPassword.value = strNewPassword;
        valueCheckNewPassword.value = strCheckNewPassword;
        
        CheckChangeButton();
    }

    public void SelectChangePassword()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        strOldPassword = valueOldPassword.value;
        strNewPassword = valueNewPassword.value;
        strCheckNewPassword = valueCheckNewPassword.value;

        // Format checks run in order: old, new, confirm. The first failure shows its alert, and
        // the old and confirm failures reuse the message keys of the later match checks.
        bool isOldPassword = CheckAccountParameterForm.IsCheckPassword(strOldPassword);
        if (isOldPassword == false)
        {
            string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("alert_pwchange_pwwrong");
            string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, null);
            return;
        }
        
        bool isNewPassword = CheckAccountParameterForm.IsCheckPassword(strNewPassword);
        
        if (isNewPassword == false)
        {
            string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("alert_pw_change_reenterpw");
            string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, null);
            return;
        }
        
        bool isCheckNewPassword = CheckAccountParameterForm.IsCheckPassword(strCheckNewPassword);
        
        if (isCheckNewPassword == false)
        {
            string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("Pop_msg_checknewpw");
            string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, null);
            return;
        }
        
        //FormErrorCheck
        if (strOldPassword.Length <= 0 || strNewPassword.Length <= 0 || strCheckNewPassword.Length <= 0)
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().PasswordFormErrorAlertPopup();
            return;
        }



        //Change Password
        currentPassword = string.Empty;
        AccountManager accountMgr = PritevioPlatform.GetAccountManager();
        Ralnerel.RalnerelAccountManager ralnerelAccountManager = Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager();
        Ralnerel.RalnerelAccount recentlyAccount = ralnerelAccountManager.GetRecentlyUsedAccount();

        // With no recently used account ID, the account manager's password is used. A recent
        // account whose ID equals the current email supplies its own stored password, and any
        // other recent account falls back to the account manager's password.
        if (string.IsNullOrEmpty(recentlyAccount.id))
        {
            currentPassword = accountMgr.GetPassword();
        }
        else
        {
            if (recentlyAccount.id == accountMgr.GetEmail())
            {
                currentPassword = recentlyAccount.password;
            }
            else
            {
                currentPassword = accountMgr.GetPassword();
            }
        }

        // Equals is ordinal and case-sensitive, so an old entry that differs only in letter case
        // is rejected.
        bool isStringOldPass = strOldPassword.Equals(currentPassword);
        
        if (isStringOldPass == false)
        {
            string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("alert_pwchange_pwwrong");
            string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, FuncCallbackdummy);
            return;
        }
        
        bool isStrumNp = strNewPassword.Equals(strCheckNewPassword);
        
        if (isStrumNp == false)
        {
            string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("Pop_msg_checknewpw");
            string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, FuncCallbackdummy);
            return;
        }
        // A new password equal to the current one is refused, even after it has passed every
        // earlier check.
        if (currentPassword.Equals (strNewPassword)) {
            string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("pop_changepw_overwritepw");
            string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
            AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, FuncCallbackdummy);
            return;
        }

        PritevioPlatform.GetAccountManager().GetAccountController().LoginPasswordChange(currentPassword, strNewPassword, PwChangeResult);
    }

    /// <summary>
    /// A failed result does nothing here, leaving the popup open with the entered values.
    /// </summary>
    private void PwChangeResult(ApiResultData pResult)
    {
        if (pResult.Success())
        {
            //Ralnerel 아이디 비밀번호 변경
            Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().ChangeRalnerelPassword(PritevioPlatform.GetAccountManager().GetEmail(), strNewPassword);

            //PlayerPrefs
            PritevioPlatform.GetAccountManager().SetAccountNewPasswordPlayerPref(strNewPassword);

            string message = PritevioPlatform.GetLocalizeManager().ReturnId("pop_msg_newpwcomplete");
            new CommandOpenToastPopup(message).Execute();

            // After the toast, PwChangeComplete shows the same message as an alert and closes the
            // popup.
            PwChangeComplete();
        }
    }


    private void PwChangeComplete()
    {
        string mMessage = PritevioPlatform.GetLocalizeManager().ReturnId("pop_msg_newpwcomplete");
        string mConfirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");
        AlertPopupController.GetAlertPopup().Show(mMessage, mConfirm, FuncCallbackdummy);
        ClosePopup();
    }

    /// <summary>
    /// Each Get handler copies its input into the matching field and rechecks the change button.
    /// </summary>
    public void GetOldPassword()
    {
        strOldPassword = string.Empty;
        strOldPassword = valueOldPassword.value;

        CheckChangeButton();
    }

    public void GetNewPassword()
    {
        strNewPassword = string.Empty;
        strNewPassword = valueNewPassword.value;

        CheckChangeButton();
    }

    public void GetCheckNewPassword()
    {
        strCheckNewPassword = string.Empty;
        strCheckNewPassword = valueCheckNewPassword.value;

        CheckChangeButton();
    }

    public void CheckChangeButton()
    {
        // The check reads the inputs themselves, not the cached strings, so it holds even before
        // any Get handler has run.
        if (valueOldPassword.value.Length <= 0 || valueNewPassword.value.Length <= 0 || valueCheckNewPassword.value.Length <= 0)
        {
            uiBtnChange.enabled = false;
            // The default color is swapped for the disabled color while the button is disabled,
            // and ResetDefaultColor restores it once all fields are filled.
            uiBtnChange.defaultColor = uiBtnChange.disabledColor;
        }
        else
        {
            uiBtnChange.enabled = true;    
            uiBtnChange.ResetDefaultColor();
        }
    }
}
