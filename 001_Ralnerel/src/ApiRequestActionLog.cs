/*
 * Reports one play action for an episode, with its action type and play time, for the profile
 * selected when the request is built. The three constructors differ only in how many callbacks
 * they register. Parsing keeps the base result type, ends quietly on a network failure and only
 * copies res from the reply. Nothing is cached or retried here.
 */
using UnityEngine;

public class ApiRequestActionLog : BaseApiRequest
{
    private string actionType;    
    private string pTime;    
	private string epId; 

    public ApiRequestActionLog(string actionType, string epId, string pTime)
    {
        this.SetUrl("https://api.learnapp.example/sen/action/log");
        
        this.actionType = actionType;
		this.epId = epId;
        this.pTime = pTime;
        AddParameter();
    }

    public ApiRequestActionLog(string actionType, string epId, string pTime, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/sen/action/log");
        this.actionType = actionType;
        this.epId = epId;
        this.pTime = pTime;
        this.OnCallBackEvent += callBack;
        this.AddParameter();
    }

    public ApiRequestActionLog(string actionType, string epId, string pTime, BaseApiRequest.delegateCallBackEvent callBack, BaseApiRequest.delegateCallBackEvent callBack2)
    {
        this.SetUrl("https://api.learnapp.example/sen/action/log");
        this.actionType = actionType;
        this.epId = epId;
        this.pTime = pTime;
        this.OnCallBackEvent += callBack;
        this.OnCallBackEvent2 += callBack2;
        this.AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
		AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        // This endpoint takes the token under account_access_token, not access_token.
        AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
		// Read when AddParameter runs from the constructor, so a profile switch afterwards does
		// not change what this request sends.
		AddFieldData("pf_id", PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId());
		AddFieldData("action_type", actionType);
		AddFieldData("ep_id", epId);
		AddFieldData("p_time", pTime);
    }

    public override void Parsing()
    {
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            // Parsing ends here with no popup, so the failure stays silent.
            return;
        }

        PDebug.Log("========= api request action log result : ==========");

        PDebug.Log(nodeJ.ToString());

        string _res = nodeJ["res"].Value;
        resultData.res = _res;
    }
}
