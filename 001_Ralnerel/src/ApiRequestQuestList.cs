/*
 * Fetches the quest list for the currently selected profile and fills QuestListResultData. It
 * caches the last successful reply in encrypted prefs. When the server cannot be reached, it falls
 * back to that cache and starts offline mode.
 */
using UnityEngine;
using SimpleJSON;

public class ApiRequestQuestList : BaseApiRequest {

	#region overridden Method
	public ApiRequestQuestList (delegateCallBackEvent callBack)
	{
		SetUrl (ConstAPIUrl.OBBEVO.QUEST_QUESTINFO);
		OnCallBackEvent += callBack;
		
		AddParameter ();
	}
	
	public override void AddParameter ()
	{
		base.AddParameter ();
		
		AddFieldData ("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
		AddFieldData ("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
		AddFieldData ("profile_id", PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId());
	}
	
	public override void Parsing ()
	{
		QuestListResultData resultData = new QuestListResultData ();
		
		this.resultData = resultData;
		
		base.Parsing ();
		
		// Without a cache, the first-connection popup shows and the callback gets
		// serverRequestFail with an empty list.
		if (resultData.res == "serverRequestFail") {
				
			if(EncryptedPlayerPrefs.HasKey ( "LastQuestListInfo" ))
			{
				nodeJ = JSONNode.Parse(EncryptedPlayerPrefs.GetString ("LastQuestListInfo"));
				PritevioPlatform.ApiRequestController.InstantiateOfflineController();
			}
			else
			{

				Debug.Log ("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
				return;
			}

		}else{
			
			if (nodeJ["res"].Value == "0") {
				EncryptedPlayerPrefs.SetString("LastQuestListInfo", nodeJ.ToString());
			}

		}
		
		PDebug.TalrerenLog (nodeJ.ToString ());
		
		string resString = nodeJ["res"].Value;
		
		resultData.res = resString;
		
		if (resultData.res != "0") {
			return;
		}
		
		
		// An empty QUEST_LIST leaves questDataList empty.
		if (nodeJ["QUEST_LIST"].Count > 0) {
			for (int i = 0; i < nodeJ["QUEST_LIST"].Count; i++) {
				QuestData questData = new QuestData ();
				
				questData.quest_ID = nodeJ["QUEST_LIST"][i]["questID"].Value;
				
				bool isAble = false;
				// Only the exact, case-sensitive value able marks a quest as available.
				if (nodeJ["QUEST_LIST"][i]["available"].Value.Equals("able")) {
					isAble = true;
				}

				questData.isAble = isAble;

				resultData.questDataList.Add (questData);
				
			}
		}else{
			return;
		}
		
	}
	#endregion
}
