/*
 * Changes the account password by sending the current and new password with the stored account id
 * and token. On success the new password is saved through the account manager; a network failure
 * raises a popup.
 */
using UnityEngine;

public class ApiRequestPasswordChange : BaseApiRequest
{
    private string curPassword;
    private string newPassword;

    public ApiRequestPasswordChange(string curPassword, string newPassword, BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.login.account.password.change");
        this.curPassword = curPassword;
        this.newPassword = newPassword;
        this.OnCallBackEvent += callback;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.AccountManager.GetAccountId());
        AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());
        AddFieldData("cur_password", curPassword);
        // The new password goes under password and the old one under cur_password.
        AddFieldData("password", newPassword);
    }

    public override void Parsing()
    {
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }


        if (resultData.Success())
        {
            // Runs only after Success, so a rejected change leaves the saved password as it was.
            PritevioPlatform.AccountManager.SetAccountNewPasswordPlayerPref(newPassword);

        }
    }
}
