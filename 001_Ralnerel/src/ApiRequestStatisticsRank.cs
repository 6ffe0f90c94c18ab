/*
 * Asks the backend for a profile's most played episodes and songs between a start and end date. It
 * keeps the last good reply in encrypted player prefs for offline use. The constructor stores its
 * inputs and then builds the form through AddParameter, so the fields must be set first. Parsing
 * swaps in the cached reply when the request failed. It then copies the first three episode ids of
 * each ranking into a StatisticsRankResultData, along with the profile id and type passed in
 * parameters.
 */
using UnityEngine;


public class ApiRequestStatisticsRank : BaseApiRequest
{
    /// <summary>
    /// Caller-supplied context: index 0 is copied to profileID and index 1 to resultStatisticsType,
    /// only when at least two entries exist.
    /// </summary>
    private string[] parameters;
    private string profileId;
    private string startDate;
    private string endDate;

    public ApiRequestStatisticsRank(string[] parameters, string profileId, string startDate,string endDate, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/skw/report/english/episode/play/rank");        
        this.profileId = profileId;
        this.startDate = startDate;
        this.endDate = endDate;

        this.parameters = parameters;
        this.OnCallBackEvent += callBack;
        this.AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        //pf_id  >>  profileID
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
        AddFieldData("pf_id", profileId);
        AddFieldData("start_date", startDate);
        AddFieldData("end_date", endDate);
    }

    public override void Parsing()
    {
        StatisticsRankResultData statisticsRankResultData = new StatisticsRankResultData();
        // Set before base.Parsing so that the res checked next sits on this typed object, which
        // the rest of the method fills.
        this.resultData = statisticsRankResultData;
        base.Parsing(); 

        if (resultData.res == "serverRequestFail")
        {
            if (EncryptedPlayerPrefs.HasKey("LastStatisticsRankInfo"))
            {
                nodeJ = SimpleJSON.JSONNode.Parse(EncryptedPlayerPrefs.GetString("LastStatisticsRankInfo"));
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
            // 온라인 결과 
            EncryptedPlayerPrefs.SetString("LastStatisticsRankInfo", nodeJ.ToString());
        }

        PDebug.TalrerenLog(nodeJ.ToString());

        // A cached reply is only ever saved with res 0, so after an offline fallback this makes
        // the result read as success.
        string _res = nodeJ["res"].Value;
        this.resultData.res = _res;

        if (this.resultData.res != "0")
            return;

        if (parameters.Length >= 2)
        {
            statisticsRankResultData.profileID = parameters[0];
            statisticsRankResultData.resultStatisticsType = parameters[1];
        }


        // 값이 비어있진 않다

        if (nodeJ.Count > 0)
        {            
            statisticsRankResultData.playRankEpisodeData.faverEpisodeList.Clear();

            // Each ranking keeps at most its first three entries; with five entries in the reply,
            // indices 0 to 2 are added and the loop stops at 3.
            for (int i = 0; i < nodeJ["myPlayRankEpisode"].Count; i++)
            {
                // 3개까지만 참조
                if (i >= 3)
                    break;

                if (nodeJ["myPlayRankEpisode"][i] != null)
                {
                    statisticsRankResultData.playRankEpisodeData.faverEpisodeList.Add(nodeJ["myPlayRankEpisode"][i]["episode_id"].Value);
                }
            }

            statisticsRankResultData.playRankEpisodeData.faverSongList.Clear();
            for (int i = 0; i < nodeJ["myPlayRankSong"].Count; i++)
            {
                // 3개까지만 참조
                if (i >= 3)
                    break;

                if (nodeJ["myPlayRankSong"][i] != null)
                {
                    statisticsRankResultData.playRankEpisodeData.faverSongList.Add(nodeJ["myPlayRankSong"][i]["episode_id"].Value);
                }
            }
        }
        else
        {
            return;
        }


                
    }

}
