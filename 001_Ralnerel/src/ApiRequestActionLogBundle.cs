/*
 * Uploads a batch of play records, already serialized to one JSON string, for a given profile in a
 * single request. Unlike the single action log, the profile id comes from the caller rather than
 * the current selection. Parsing only copies res from the reply and ends quietly on a network
 * failure.
 */
using UnityEngine;

public class ApiRequestActionLogBundle : BaseApiRequest
{    
    private string profileId;
    private string offHistoryStrArrParseJson;

    public ApiRequestActionLogBundle(string profileId, string offHistoryStrArrParseJson, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/sen/action/episodeBulkStore");
        this.profileId = profileId;
        this.offHistoryStrArrParseJson = offHistoryStrArrParseJson;
        this.OnCallBackEvent += callBack;
        this.AddParameter();
    }

    public ApiRequestActionLogBundle(string profileId, string offHistoryStrArrParseJson, BaseApiRequest.delegateCallBackEvent callBack, BaseApiRequest.delegateCallBackEvent callBack2)
    {
        this.SetUrl("https://api.learnapp.example/sen/action/episodeBulkStore");
        this.profileId = profileId;
        this.offHistoryStrArrParseJson = offHistoryStrArrParseJson;
        this.OnCallBackEvent += callBack;
        this.OnCallBackEvent2 += callBack2;
        this.AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());        
        AddFieldData("pf_id", profileId);
        // Sent as is; the string is not checked or parsed here, so the caller owns its format.
        AddFieldData("episode_record", offHistoryStrArrParseJson);
    }

    public override void Parsing()
    {
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            return;
        }

        string _res = nodeJ["res"].Value;
        resultData.res = _res;
    }


}
