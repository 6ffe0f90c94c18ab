/*
 * Asks which signup path an email was registered through and whether it has seceded. When res is
 * "0", it copies signup_path and secession into the result. A failed request shows a network error
 * popup.
 */
using UnityEngine;

public class ApiRequestSignupPathCheck : BaseApiRequest
{
    string email;

    /// <summary>
    /// This constructor registers no callback.
    /// </summary>
    public ApiRequestSignupPathCheck(string email)
	{
        SetUrl("https://api.ralletra.example/slp.user.account.chk.signup.path");
		this.email = email;
        AddParameter();
	}

    public ApiRequestSignupPathCheck(string email, BaseApiRequest.delegateCallBackEvent callBack)
    {
        SetUrl("https://api.ralletra.example/slp.user.account.chk.signup.path");

        this.email = email;
        OnCallBackEvent += callBack;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();

        AddFieldData("email", email);
    }

    public override void Parsing()
    {
        SignupPathCheckResultData resultSignupPathCheck = new SignupPathCheckResultData();
        resultData = resultSignupPathCheck;

        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }

        string res;
        string signup_path;
        string secession;

        res = nodeJ["res"].Value;
        resultSignupPathCheck.res = res;

        // A non-zero res leaves signup_path and secession null.
        if (resultSignupPathCheck.res != "0")
        {
            return;
        }

        signup_path = nodeJ["signup_path"].Value;
        resultSignupPathCheck.signup_path = signup_path;

        secession = nodeJ["secession"].Value;
        resultSignupPathCheck.secession = secession;
    }
}
