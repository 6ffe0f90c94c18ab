/*
 * Reports a quest as completed for a profile and fills QuestRequestResultData from the reply. On
 * success it also updates the account point total. Unlike the list requests, it keeps no offline
 * cache.
 */
using UnityEngine;

public class ApiRequestQuestComplete : BaseApiRequest {

    private string questId;

	private string profileId;

    #region overridden Method
    public ApiRequestQuestComplete(string questId, string profileId, delegateCallBackEvent callBack)
    {
        SetUrl(ConstAPIUrl.OBBEVO.QUEST_COMPLETEQUEST);
        this.questId = questId;
		this.profileId = profileId;
        OnCallBackEvent += callBack;

        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();

        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
		AddFieldData("profile_id", profileId);
		AddFieldData("quest_id", questId);
    }

    public override void Parsing()
    {
		QuestRequestResultData resultData = new QuestRequestResultData ();

		this.resultData = resultData;

        base.Parsing();

        // A network failure shows a popup and leaves res as serverRequestFail for the callback.
        if (resultData.res == "serverRequestFail")
        {
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }

		PDebug.TalrerenLog (nodeJ.ToString ());

		string resString = nodeJ["res"].Value;
		
		resultData.res = resString;
		
		if (resultData.res != "0")
		{
			return;
		}


		if (nodeJ.Count > 0)
		{
			QuestData questData = new QuestData ();
			
			questData.quest_ID = nodeJ["QUEST_ID"].Value;

			// int.Parse throws if ACCOUNT_POINT is not an integer string.
			int apiPoint = int.Parse(nodeJ["ACCOUNT_POINT"].Value);

            PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(apiPoint);

			// A CODE of 0 maps to 0; any other value maps to -1.
			if (nodeJ["CODE"].Value.Equals("0")) {
				questData.resultQuestType = 0;
			} else {
				questData.resultQuestType = -1;
			}

			resultData.questData = questData;

		}else{
			return;
		}

    }
    #endregion

}
