/*
 * Uploads play history that was saved offline. For each profile of the account, it looks in the
 * persistent data folder for an encrypted file named from the account id, the profile id and
 * PlayHistory.txt joined by underscores. Each file found is decrypted, its records are turned into
 * JSON, and the result is sent through the action log controller. With no network or no file, it
 * skips to episode_play_history; when files are sent, it does not call FlowEnd. isFileExists and
 * the read loop share targetPath, so the file read is the one found by the last check.
 */
using Ralnerel;
using Ralnerel.Util;
using UnityEngine;
using System.IO;
using EncryptingAndDecrypting;
using SimpleJSON;
using System;

public class PlayHistoryOfflineFlow : IPlatformFlow
{
	private string path;
	private string fileName = "PlayHistory.txt";

	private string targetPath = string.Empty;

	public int localSaveHistoryFileCount = 0;

	public PlayHistoryOfflineFlow()
	{
		Awake();
	}

	/// <summary>
	/// The class is not a MonoBehaviour, so Unity never calls this method; the constructor calls it
	/// to set path.
	/// </summary>
	private void Awake()
	{
		path = Application.persistentDataPath+"/"; 
	}

	public void FlowStart()
	{
		ReadHistoryOrigin();
	}


	#region IPlatformFlow implementation
	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.playHistory_offLine;
	}
	#endregion

	public string TranslationNodeJs(string historyData)
	{
		// Drops everything from the last '#' onward, so the text must contain at least one '#', or
		// Remove(-1) throws. Each record needs at least four comma-separated fields; any extra
		// fields are ignored.
		string source = historyData.Remove (historyData.LastIndexOf ("#"));

		string[] historyUnitBundle = source.Split ('#');

		JSONClass json = new JSONClass ();
		JSONNode jsonArray = new JSONArray ();

		for(int i = 0 ; i < historyUnitBundle.Length ; ++i)
		{
			string[] historyUnit = historyUnitBundle [i].Split (',');

			jsonArray[i] = new JSONClass ();
			jsonArray[i]["EPISODE_ID"]        = historyUnit[0];
			jsonArray[i]["BEGIN_DATETIME"]    = historyUnit[1];
			jsonArray[i]["END_DATETIME"]      = historyUnit[2];
			jsonArray[i]["PLAY_TIME"]         = historyUnit[3];
		}

		json.Add("playHistory", jsonArray);

		Debug.Log (json.ToString());

		// For example, "e1,b1,x1,10#e2,b2,x2,20#" gives an object whose playHistory array holds
		// two entries: EPISODE_ID "e1", BEGIN_DATETIME "b1", END_DATETIME "x1", PLAY_TIME "10",
		// and the same fields for e2.
		return json.ToString ();
	}

	public void ReadHistoryOrigin()
	{
		if ( RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == false )
		{
			FlowEnd(FlowName.episode_play_history);
			return;
		}

		string accountId =  PritevioPlatform.GetAccountManager().GetAccountId();
		bool isLocalSaveHistory = false;

		localSaveHistoryFileCount = 0;
		ProfileData[] profileDataBundle = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();

		for(int i = 0; i < profileDataBundle.Length; ++i)
		{
			if(isFileExists(accountId, profileDataBundle[i].pf_id) == true)
			{
				++localSaveHistoryFileCount;
				isLocalSaveHistory = true;
			}
		}

		if(isLocalSaveHistory == false)
		{
			FlowEnd(FlowName.episode_play_history);
			return;
		}

		// Tells the action log controller how many bundles are about to be sent, one for each
		// profile file found.
		PritevioPlatform.GetAppManager().GetActionLogController().SetActionLogBundleRequestCounting(localSaveHistoryFileCount);

		for (int i = 0; i < profileDataBundle.Length; ++i)
		{
			PDebug.Log("profileDataBundle[i] , " + i + " : " + profileDataBundle[i]);
			// Checked again right before reading because this call sets targetPath to this
			// profile's file.
			if (isFileExists(accountId, profileDataBundle[i].pf_id) == true)
			{
				PDebug.Log("profileDataBundle[i].pf_id : " + profileDataBundle[i].pf_id);
				PDebug.Log("targetPath : " + targetPath);
				StreamReader sr = new StreamReader(targetPath);        
				string output = sr.ReadToEnd();		
				sr.Close();

				// Must match the passphrase that was used when the file was written.
				string decryptingValue = Security.Decrypting(output, "PLAY_HISTORY_ENCRYPTION_KEY");
				Debug.Log("decryptingValue : "+decryptingValue);

				string resultHistoryText = TranslationNodeJs(decryptingValue);
				PritevioPlatform.GetAppManager().GetActionLogController().ActionLogBundle(profileDataBundle[i].pf_id, resultHistoryText, ApiResultFunc);
			}
		}
	}

	/// <summary>
	/// Only logs the result; no file is deleted here.
	/// </summary>
	public void ApiResultFunc(ApiResultData aRd)
	{
		if(aRd.Success() == true)
		{
			PDebug.Log(" aRd.res : " + aRd.res + ", " + localSaveHistoryFileCount);
		}
		else
		{
			PDebug.Log(" aRd.res fail : " + aRd.res + ", " + localSaveHistoryFileCount);
		}
	}

	/// <summary>
	/// Deletes only the file of the currently selected profile; File.Delete does not throw when the
	/// file is absent.
	/// </summary>
	public void DeleteHistoryFile()
	{
		string accountId =  PritevioPlatform.GetAccountManager().GetAccountId();
		string profileId =  PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

		string profileFullPath = path+accountId + "_" +profileId+ "_" + fileName;

		File.Delete(profileFullPath);
	}

	private bool isFileExists(string accountId, string profileId)
	{
		string profileFullPath = path+accountId + "_" +profileId+ "_" + fileName;

		// targetPath is cleared on every call, so after a miss it is empty and after a hit it
		// holds the path that was found.
		if(targetPath != string.Empty)
		{
			targetPath = string.Empty;
		}
		FileInfo fileInfo = new FileInfo(profileFullPath);
		if(fileInfo.Exists == true)
		{
			targetPath = profileFullPath;
			return fileInfo.Exists;
		}

		return fileInfo.Exists;
	}
}
