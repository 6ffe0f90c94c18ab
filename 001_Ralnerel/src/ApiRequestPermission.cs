/*
 * Fetches the tree of level, step and episode permissions for the current account and profile, and
 * keeps the last server reply in encrypted player prefs for each profile. When the code sees res
 * as "serverRequestFail", Parsing rebuilds the tree from that saved copy and starts the offline
 * controller. With no saved copy it shows a first-connect error and stops. Any other reply is
 * saved first and then walked the same way. The built list is handed to the permission manager.
 * The saved copy is split into four pieces: the first three hold at most TEXT_LENGTH characters
 * each, and the fourth holds the rest.
 */
using System;
using System.Collections.Generic;
using System.Text;

using SimpleJSON;

/// <summary>
/// The constructor sets the endpoint, registers the callback and builds the form fields right away,
/// so the account and profile current at construction are the ones sent.
/// </summary>
public class ApiRequestPermission : BaseApiRequest
{	
	private string accountId;

    /// <summary>
    /// Characters per saved piece for the first three keys; the fourth key takes whatever remains.
    /// </summary>
    private int TEXT_LENGTH = 9000;

    /// <summary>
    /// Key prefixes; the selected profile id is appended to each, so every profile has its own
    /// saved copy.
    /// </summary>
    string[] keyArr = new string[4] { "LastPermissionInfo1", "LastPermissionInfo2", "LastPermissionInfo3", "LastPermissionInfo4" };

    public ApiRequestPermission(BaseApiRequest.delegateCallBackEvent callBack)
    {
        SetUrl("https://api.ralletra.example/sen/episode/permlistNew");
		OnCallBackEvent += callBack;
		AddParameter();
	}

	public override void AddParameter() 
	{
		base.AddParameter();
		
		// Read when AddParameter runs, which happens inside the constructor.
		accountId = PritevioPlatform.GetAccountManager().GetAccountId();
		
		AddFieldData("account_id", accountId);
		AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
        AddFieldData("profile_id", PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId());
	}
	
	public override void Parsing()
	{		
		base.Parsing();

		// The code treats this res as no usable server reply and falls back to the saved copy.
		if(resultData.res == "serverRequestFail")
		{
            // The saved copy rebuilt from its four pieces, or empty if none was saved.
            string jsonString = LoadData();

            if (!string.IsNullOrEmpty(jsonString))
            {
                nodeJ = JSONNode.Parse(jsonString);
                // Only this offline branch starts the offline controller.
                PritevioPlatform.ApiRequestController.InstantiateOfflineController();

            }
            else
            {
                PDebug.Log("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
                return;
            }
		}
        else
        {
            // Any other res, error codes included, overwrites the saved copy with this reply.
            SaveData();
        }
		
		// These lists are reused across iterations. Each step and level copies them with AddRange
		// before the next Clear, so clearing does not touch entries already built.
		List<LevelPermissionData> levelPermissionArray = new List<LevelPermissionData>();
        List<StepPermissionData> stepPermissionArray = new List<StepPermissionData>();
        List<EpisodePermissionData> episodePermissionArray = new List<EpisodePermissionData>();

		int levelLength = nodeJ["level"].Count;
        int stepLength;
        int episodeLength;
        
		for(int i = 0 ; i < levelLength ; i++)
		{
			JSONNode levelNode = nodeJ["level"][i];
			LevelPermissionData levelPermissionData = new LevelPermissionData();
			levelPermissionData.lvID = levelNode["level_id"].Value;
			// int.Parse throws when the count is empty or not a number, which ends parsing before
			// SetPermissionData runs.
			levelPermissionData.totalEpCount = int.Parse(levelNode["total_episodeCount"].Value);
			levelPermissionData.availableEpCount = int.Parse(levelNode["available_episodeCount"].Value);
			levelPermissionData.beginDate = levelNode["begin_datetime"].Value;
			levelPermissionData.endDate = levelNode["end_datetime"].Value;

            // Emptied for each level so the level holds only its own steps.
            stepPermissionArray.Clear();

            stepLength = levelNode["step"].Count;
            for (int j = 0; j < stepLength; j++)
            {
                JSONNode stepNode = levelNode["step"][j];

                StepPermissionData stepPermissionData = new StepPermissionData();
                stepPermissionData.stepID = stepNode["step_id"].Value;
                stepPermissionData.totalEpCount = int.Parse(stepNode["total_episodeCount"].Value);
                stepPermissionData.availableEpCount = int.Parse(stepNode["available_episodeCount"].Value);
                stepPermissionData.beginDate = stepNode["begin_datetime"].Value;
                stepPermissionData.endDate = stepNode["end_datetime"].Value;

                episodePermissionArray.Clear();

                episodeLength = stepNode["episode"].Count;
                for (int k = 0; k < episodeLength; k++)
                {
                    JSONNode episodePermissionNode = stepNode["episode"][k];

                    EpisodePermissionData episodePermission = new EpisodePermissionData();

                    episodePermission.lvID = episodePermissionNode["level_id"].Value;
                    episodePermission.stepID = episodePermissionNode["step_id"].Value;
                    episodePermission.epID = episodePermissionNode["episode_id"].Value;
                    // "y" after trimming means true; any other value, including empty, means
                    // false.
                    episodePermission.isUse = (episodePermissionNode["use"].Value.Trim() == "y") ? true : false;
                    episodePermission.type = episodePermissionNode["type"].Value;
                    episodePermission.beginDate = episodePermissionNode["begin_datetime"].Value;
                    episodePermission.endDate = episodePermissionNode["end_datetime"].Value;
                    episodePermission.isAvailable = (episodePermissionNode["available"].Value.Trim() == "y") ? true : false;

                    episodePermissionArray.Add(episodePermission);
                }

                // A new list is needed here because episodePermissionArray is cleared for the next
                // step.
                stepPermissionData.epList = new List<EpisodePermissionData>();
                stepPermissionData.epList.AddRange(episodePermissionArray);

                stepPermissionArray.Add(stepPermissionData);
            }

            levelPermissionData.stepList = new List<StepPermissionData>();
            levelPermissionData.stepList.AddRange(stepPermissionArray);

            levelPermissionArray.Add(levelPermissionData);

            // The server date is stored once per level, and only for live replies; with zero
            // levels it is never stored.
            if (resultData.res != "serverRequestFail")
                PritevioPlatform.GetAppManager().GetLocalSessionController().SetPlayerPrefsLastServerDate(nodeJ["local_date"].Value);
		}
        
		// Reached on both the online and offline paths, with an empty list when the reply has no
		// levels.
		PritevioPlatform.PermissionManager.SetPermissionData(levelPermissionArray);
	}

    private void SaveData()
    {
        // The same profile id is used in LoadData, so a copy can only be loaded while the same
        // profile is selected.
        string profileid = PritevioPlatform.AccountManager.GetProfileManager().GetCurrentSelectProfileId();

		try
		{
        string txt = nodeJ.ToString();

        int index = 0;

        string subStr = string.Empty;

        // Example with 20000 characters: piece 0 is 0..8999 and piece 1 is 9000..17999. Piece 2
        // starts at 18000 and, because 18000 + 9000 > 20000, takes the remaining 2000. Piece 3
        // starts at 27000, past the end, so it is saved empty and no text from an older, longer
        // copy is left behind.
        for (int i = 0; i < 4; i++)
        {
            index = i * TEXT_LENGTH;

            subStr = string.Empty;

            if (index < txt.Length)
            {
                // For the last key (i = 3) this test is false, so that piece takes everything from
                // 27000 on and text longer than 36000 characters is kept whole.
                if (index + TEXT_LENGTH <= txt.Length && i < keyArr.Length - 1)
                {
                    subStr = txt.Substring(index, TEXT_LENGTH);
                }
                else
                {
                    subStr = txt.Substring(index, txt.Length - index);
                }
            }

            // Each of the four keys is written, even when its piece is empty.
            EncryptedPlayerPrefs.SetString(keyArr[i] + profileid, subStr);
        }
		}
		catch(Exception e)
		{
			// Any exception is logged and swallowed, so a failed save does not stop Parsing.
			PDebug.Log("ERROR : "+e.Message);
		}
    }

    private string LoadData()
    {
        string profileid = PritevioPlatform.AccountManager.GetProfileManager().GetCurrentSelectProfileId();

        string firstData = EncryptedPlayerPrefs.GetString(keyArr[0] + profileid);

        string resultStr = string.Empty;

        // Only the first key is checked; if it is empty, the result is empty and Parsing treats
        // that as no saved copy.
        if (!string.IsNullOrEmpty(firstData))
        {
            for (int i = 0; i < 4; ++i)
            {
                // Joins the pieces in key order, undoing the split made in SaveData.
                resultStr += EncryptedPlayerPrefs.GetString(keyArr[i] + profileid);

            }
        }
        return resultStr;
    }
}
