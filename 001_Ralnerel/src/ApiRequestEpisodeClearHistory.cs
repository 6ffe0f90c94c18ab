/*
 * Requests a profile's episode clear list and keeps the last good response in encrypted prefs.
 * When the server cannot be reached, it replays that response in offline mode. Results reach the
 * callback through resultData and also go to the report manager.
 */
using UnityEngine;
using System.Text;
using SimpleJSON;

public class ApiRequestEpisodeClearHistory : BaseApiRequest {

	EpisodeClearData [] episodeClearDataArray;
	string profileId;
	
	#region overridden Method
	public ApiRequestEpisodeClearHistory (string profileId, delegateCallBackEvent callBack)
	{
		SetUrl (ConstAPIUrl.OBBEVO.csEpisodeClearHistory);
		this.profileId = profileId;
		OnCallBackEvent += callBack;
		
		AddParameter ();
	}
	
	public override void AddParameter ()
	{
		base.AddParameter ();
		
		AddFieldData ("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
		AddFieldData ("access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
		AddFieldData ("pf_id", profileId);
	}
	
	public override void Parsing ()
	{

		EpisodeClearHistoryResultData resultData = new EpisodeClearHistoryResultData ();
		
		// Set before base.Parsing so the base writes res into this subclass object.
		this.resultData = resultData;
		
		base.Parsing ();
		
		if (resultData.res == "serverRequestFail") {
			
			// With a cached response, parsing continues on it and offline mode starts. Without
			// one, a first-connection error popup shows and res stays serverRequestFail.
			if(EncryptedPlayerPrefs.HasKey ( "LastEpisodeClearHistoryInfo" ))
			{
				nodeJ = JSONNode.Parse(EncryptedPlayerPrefs.GetString ("LastEpisodeClearHistoryInfo"));
				PritevioPlatform.ApiRequestController.InstantiateOfflineController();
			}
			else
			{
				Debug.Log ("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
				return;
			}

		}else{
			
			// Only responses with res 0 are cached.
			if (nodeJ["res"].Value == "0") {
				EncryptedPlayerPrefs.SetString("LastEpisodeClearHistoryInfo", nodeJ.ToString());
			}

		}
		
		PDebug.TalrerenLog (nodeJ.ToString ());
		
		// Read again from nodeJ, so a cached reply replaces serverRequestFail.
		string resString = nodeJ["res"].Value;
		
		resultData.res = resString;
		
		if (resultData.res != "0") {
			return;
		}

		resString = nodeJ["episodeClearList"].Value;

		resultData.episodeClearList = resString;
		
		// An empty list gives a zero-length array, which is still passed on.
		episodeClearDataArray = new EpisodeClearData[nodeJ["episodeClearList"].Count];
		for (int i = 0; i < nodeJ["episodeClearList"].Count; i++) {

			episodeClearDataArray[i] = new EpisodeClearData();
			episodeClearDataArray[i].episodeId = nodeJ["episodeClearList"][i]["episodeID"].Value;

			episodeClearDataArray[i].endDateTime = nodeJ["episodeClearList"][i]["endDateTime"].Value;
		}
		
		resultData.episodeClearDataArray = episodeClearDataArray;
		
		
		PritevioPlatform.GetReportManager().SetEpisodeClearHistoryData(episodeClearDataArray, profileId);

	}
	#endregion
}
