/*
 * Asks the server to close the current account, sending the given reason. Parsing adds only a
 * network error popup for a failed request; no reply fields are read here.
 */
using UnityEngine;

public class ApiRequestSecession : BaseApiRequest 
{
	string reason;

    public ApiRequestSecession(string reason, BaseApiRequest.delegateCallBackEvent callback)
	{
        SetUrl("https://api.ralletra.example/slp.user.account.secession");

		this.reason = reason;
        OnCallBackEvent += callback;
		AddParameter();
	}
	
	public override void AddParameter() 
	{
		base.AddParameter();
		
		AddFieldData("account_id", PritevioPlatform.AccountManager.GetAccountId());
		AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());
		// The reason is captured by the constructor and sent as given.
		AddFieldData("reason", reason);
	}
	
	public override void Parsing()
	{
		base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
	}
}
