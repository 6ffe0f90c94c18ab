/*
 * Logs in with email, password and signup path. Both constructors register the account
 * controller's AccountLoginResultFunc on the first callback event and the caller's callback on the
 * second. The second constructor also records whether a toast message was asked for. Parsing fills
 * an AccountLoginResultData from the reply; a network failure only raises a popup, with no offline
 * fallback.
 */
using UnityEngine;

public class ApiRequestAccountLogin : BaseApiRequest
{
    private string email;
    private string password;
    private string signupPath;
    /// <summary>
    /// Stays false when the constructor without this argument is used; Parsing copies it into
    /// clientTypeToastMessage.
    /// </summary>
    private bool toastMessage;

    public ApiRequestAccountLogin(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.login");
        this.email = email;
        this.password = password;
        this.signupPath = signupPath;

        // 배경 처리
        this.OnCallBackEvent += new BaseApiRequest.delegateCallBackEvent(PritevioPlatform.GetAccountManager().GetAccountController().AccountLoginResultFunc);
        // 업무 처리
        this.OnCallBackEvent2 += callBack;

        this.AddParameter();
    }

    public ApiRequestAccountLogin(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent callBack,bool toastMessage)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.login");
        this.email = email;
        this.password = password;
        this.signupPath = signupPath;
        this.toastMessage = toastMessage;
        // 배경 처리
        this.OnCallBackEvent += new BaseApiRequest.delegateCallBackEvent(PritevioPlatform.GetAccountManager().GetAccountController().AccountLoginResultFunc);
        // 업무 처리
        this.OnCallBackEvent2 += callBack;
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


        AccountLoginResultData accountLoginResultData = new AccountLoginResultData();
        this.resultData = accountLoginResultData;
        base.Parsing();

        if(resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }

        PDebug.Log(nodeJ.ToString());

        string _res = nodeJ["res"].Value;
        accountLoginResultData.res = _res;

        // 결과 값이 이상하다면 return
        if (accountLoginResultData.res != "0")
            return;

        // Reached only with res 0; otherwise every field below stays unset.
        _res = nodeJ["account_id"].Value;
        accountLoginResultData.accountId = _res;

        _res = nodeJ["access_token"].Value;
        accountLoginResultData.accessToken = _res;

        _res = nodeJ["is_allow_app"].Value;
        accountLoginResultData.isAllowApp = _res;

        _res = nodeJ["email"].Value;
        accountLoginResultData.email = _res;

        // The reply's key is signUpPath, while the request sends signup_path.
        _res = nodeJ["signUpPath"].Value;
        accountLoginResultData.signupPath = _res;

        // The password is not in the reply, so the value that was sent is passed on in the result.
        accountLoginResultData.password = password;

        accountLoginResultData.clientTypeToastMessage = toastMessage;
    }
}
