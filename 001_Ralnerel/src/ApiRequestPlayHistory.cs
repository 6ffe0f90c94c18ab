/*
 * Fetches one profile's episode play history and fills an EpisodePlayHistoryResultData with one
 * entry per history item. A reply with res "0" is saved in encrypted player prefs under a key that
 * includes the profile id. When the code sees res as "serverRequestFail", it parses that saved
 * reply and starts the offline controller, or shows a first-connect error if nothing was saved.
 * Entry values are copied as strings with no conversion.
 */
using System.Text;
using UnityEngine;
using SimpleJSON;

public class ApiRequestPlayHistory : BaseApiRequest
{
	private string profileId;
	private PlayHistoryData[] playHistoryDataArray;
	
	public ApiRequestPlayHistory(string profileId, BaseApiRequest.delegateCallBackEvent callBack)
	{
        SetUrl("https://api.ralletra.example/sen/episode/episodePlayHistory");

		this.profileId = profileId;
		OnCallBackEvent += callBack;
		AddParameter();	
	}
	
	public override void AddParameter() 
	{
		base.AddParameter();
		
		AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
		AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
		AddFieldData("pf_id", profileId);
	}
    
    public override void Parsing()
	{
        EpisodePlayHistoryResultData resultEpisode = new EpisodePlayHistoryResultData();
        // Set before base.Parsing, so resultData and resultEpisode are the same object for every
        // read and write below.
        resultData = resultEpisode;
        
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            if (EncryptedPlayerPrefs.HasKey("LastEpisodePlayHistoryInfo" + profileId))
            {
                nodeJ = JSONNode.Parse(EncryptedPlayerPrefs.GetString("LastEpisodePlayHistoryInfo" + profileId));
                PritevioPlatform.ApiRequestController.InstantiateOfflineController();

            }
            else
            {
                Debug.Log("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
                return;
            }
        }
        else if (nodeJ["res"].Value == "0")
        {
            EncryptedPlayerPrefs.SetString("LastEpisodePlayHistoryInfo" + profileId, nodeJ.ToString());
        }

        PDebug.TalrerenLog(nodeJ.ToString());
		
		string res;
		
		// res is read again from nodeJ. On the offline path this replaces "serverRequestFail" with
		// the saved reply's code, which was "0" when it was stored.
		res = nodeJ["res"].Value;
		resultEpisode.res = res;
		
		if(resultData.res != "0")
		{
			return;
		}
		
		// Sized from the reply; with no play_history items the array is empty, not null.
		playHistoryDataArray = new PlayHistoryData[nodeJ["play_history"].Count];
		
		
		for(int i = 0 ; i < nodeJ["play_history"].Count ; i++)
		{
			playHistoryDataArray[i] = new PlayHistoryData();
			playHistoryDataArray[i].level_id = nodeJ["play_history"][i]["level_id"].Value;
			playHistoryDataArray[i].episode_id = nodeJ["play_history"][i]["episode_id"].Value;
			playHistoryDataArray[i].play_count = nodeJ["play_history"][i]["play_count"].Value;
			playHistoryDataArray[i].begin_datetime = nodeJ["play_history"][i]["begin_datetime"].Value;
			playHistoryDataArray[i].end_datetime = nodeJ["play_history"][i]["end_datetime"].Value;
            playHistoryDataArray[i].got_point = nodeJ["play_history"][i]["got_point"].Value;
		}
		
		// Reached only when res is "0"; otherwise profileId and the array stay unset.
		resultEpisode.profileId = profileId;
		resultEpisode.playHistoryDataArray = playHistoryDataArray;
		
	}
}
