/*
 * Gets the latest app version and related info. On success it copies the reply into an
 * AppVersionCheckResultData, sets the static latest version and force-update flag on
 * OBBEVOServiceClient, and stores the server's local date as the last server date. Any reply that
 * is not a success, a failed request included, returns before anything is stored.
 */
using UnityEngine;
using SimpleJSON;

public class ApiRequestVersionCheck : BaseApiRequest
{
    public ApiRequestVersionCheck (BaseApiRequest.delegateCallBackEvent callBack)
	{
        SetUrl("https://api.ralletra.example/sen/app/ver");
		OnCallBackEvent += callBack;
		AddParameter();
	}

	public override void AddParameter() 
	{
		// Sends only the base fields.
		base.AddParameter();
	}
	
	public override void Parsing()
    {
        AppVersionCheckResultData resultVersionCheck = new AppVersionCheckResultData();
        resultData = resultVersionCheck;

        base.Parsing();

        if (!resultData.Success())
        {
            return;
        }
        
        string ver = nodeJ["latest_ver"].Value;
        resultVersionCheck.ver = ver;
        
        string summit = nodeJ["summit"].Value;
        resultVersionCheck.summit = summit;
        
        string forceUpdate = nodeJ["cur_force_update"].Value;
        resultVersionCheck.forceUpdate = forceUpdate;
        OBBEVOServiceClient.latestVersion = ver;
        // True only for exactly "y", with no trim or case change, unlike the trimmed checks in the
        // permission parsing.
        OBBEVOServiceClient.forceUpdate = forceUpdate == "y";
        
        string updateUrl = nodeJ["update_url"].Value;
        resultVersionCheck.updateUrl = updateUrl;
        
        string csEmail = nodeJ["cs_email"].Value;
        resultVersionCheck.csEmail = csEmail;

        string local_date = nodeJ["local_date"].Value;
        resultVersionCheck.local_date = local_date;

        // Written on every successful check. The permission request writes this same date from its
        // own reply.
        PritevioPlatform.GetAppManager().GetLocalSessionController().SetPlayerPrefsLastServerDate(resultVersionCheck.local_date);
    }
}
