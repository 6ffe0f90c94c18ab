/*
 * Deletes one profile on the server. When res is "0", it removes the profile id returned in the
 * reply from the profile manager. A failed request shows a network error popup.
 */
using UnityEngine;

public class ApiRequestProfileDelete : BaseApiRequest 
{
	string profileId;

    public ApiRequestProfileDelete(string profileId, BaseApiRequest.delegateCallBackEvent callback)
	{
        SetUrl("https://api.ralletra.example/slp.user.account.profile.delete");

        this.profileId = profileId;
        OnCallBackEvent += callback;
		AddParameter();
	}
	
	public override void AddParameter() 
	{
		base.AddParameter();
		
		AddFieldData("account_id", PritevioPlatform.AccountManager.GetAccountId());
		AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());
		AddFieldData("pf_id", profileId);
	}
	
	public override void Parsing()
	{
		ProfileDeleteResultData resultProfileDelete = new ProfileDeleteResultData();
		resultData = resultProfileDelete;
		
		base.Parsing();
        if (resultData.res == "serverRequestFail")
        {
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
		
		string res;
		string pfId;
		
		res = nodeJ["res"].Value;
		resultProfileDelete.res = res;
		
		// A non-zero res returns before pfId is read, leaving it null.
		if(resultProfileDelete.res != "0")
		{
			return;
		}
		
		pfId = nodeJ["pf_id"].Value;
		resultProfileDelete.pfId = pfId;
		
		// Already ensured by the res check above. The id removed is the one in the reply, not the
		// one sent.
		if(resultData.Success())
		{
			PritevioPlatform.GetAccountManager().GetProfileManager().RemoveProfile(resultProfileDelete.pfId);
		}

	}
}
