/*
 * Sends a new account's email, password and signup path. On success it returns the new account id
 * and access token in a CreateAccountResultData. One constructor registers no callback. A failed
 * request only raises a network error popup, and nothing is cached for offline use.
 */
using UnityEngine;

public class ApiRequestAccountCreate : BaseApiRequest
{

    private string email;
    private string password;
    private string signupPath;

    public ApiRequestAccountCreate(string email, string password, string signupPath)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.create");
        this.email = email;
        this.password = password;
        this.signupPath = signupPath;
        AddParameter();
    }

    public ApiRequestAccountCreate(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.create");
        this.email = email;
        this.password = password;
        this.signupPath = signupPath;
        this.OnCallBackEvent += callBack;
        this.AddParameter();
    }

    

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("email", email);
        AddFieldData("password", password);
        AddFieldData("signup_path", signupPath);
    }

    public override void Parsing()
    {
        CreateAccountResultData createAccountResultData = new CreateAccountResultData();
        this.resultData = createAccountResultData;
        base.Parsing();

        // A network failure ends parsing here, leaving the result with res serverRequestFail and
        // no account fields.
        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }

        string _res = nodeJ["res"].Value;
        createAccountResultData.res = _res;

        // Any res other than 0 leaves accountId and accessToken unset, so callers must check res
        // before using them.
        if (createAccountResultData.res != "0")
            return;

        _res = nodeJ["account_id"].Value;
        createAccountResultData.accountId = _res;

        _res = nodeJ["access_token"].Value;
        createAccountResultData.accessToken = _res;
    }
}
