/*
 * Asks for a password reset for an email, sending only the email and no account id or token. On
 * success the email given to the constructor is copied into the ForgotPasswordResultData; a
 * network failure raises a popup instead.
 */
using UnityEngine;

public class ApiRequestEmailForgotPassword : BaseApiRequest
{
    private string email;

    public ApiRequestEmailForgotPassword(string email, BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.forgot.password");
        this.email = email;
        this.OnCallBackEvent += callback;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("email", email);
    }

    public override void Parsing()
    {
        ForgotPasswordResultData forgotPasswordResultData = new ForgotPasswordResultData();
        this.resultData = forgotPasswordResultData;
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }


        if (resultData.Success())
        {
            // The reply is not read for this; the value comes from the request.
            forgotPasswordResultData.email = email;
        }
    }
}
