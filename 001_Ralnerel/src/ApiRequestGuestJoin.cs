/*
 * Sends the stored account id together with an email, password and signup path. It returns res and
 * account id in a CreateAccountResultData. One constructor registers no callback. A network
 * failure raises a popup and stops parsing.
 */
using UnityEngine;

public class ApiRequestGuestJoin : BaseApiRequest
{

    private string email;
    private string password;
    private string signupPath;

    public ApiRequestGuestJoin(string email, string password, string signupPath)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.new.email.pwd");
        this.email = email;
        this.password = password;
        this.signupPath = signupPath;
        AddParameter();
    }

    public ApiRequestGuestJoin(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.new.email.pwd");
        this.email = email;
        this.password = password;
        this.signupPath = signupPath;
        this.OnCallBackEvent += callBack;
        this.AddParameter();
    }



    public override void AddParameter()
    {
        base.AddParameter();
        // Read at construction, so the account id sent is the one the account manager holds when
        // the request is built.
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("email", email);
        AddFieldData("password", password);
        AddFieldData("signup_path", signupPath);
    }

    public override void Parsing()
    {
        CreateAccountResultData createAccountResultData = new CreateAccountResultData();
        this.resultData = createAccountResultData;
        base.Parsing();

        if(resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }

        string _res = nodeJ["res"].Value;
        createAccountResultData.res = _res;

        // Unlike account creation, there is no res check before this, so accountId is filled from
        // the reply whatever res says, and left empty if the key is absent.
        _res = nodeJ["account_id"].Value;
        createAccountResultData.accountId = _res;
    }
}
