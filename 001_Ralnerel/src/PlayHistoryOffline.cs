/*
 * Keeps an encrypted text log of finished plays in a per-account, per-profile file under the app's
 * persistent data path, which Awake sets. AddHistory decrypts the existing log, appends one record
 * for the current episode and rewrites the whole file encrypted; ReadHistoryOrigin2 returns the
 * decrypted log of the first profile of the account that has a file; DeleteHistoryFile removes the
 * current profile's file. isFileExists reports whether a profile's file exists and leaves its path
 * in targetPath for the reader.
 */
using UnityEngine;
using System.Text;
using System.IO;
using EncryptingAndDecrypting;

public class PlayHistoryOffline : MonoBehaviour {

    private string path;
    public int localSaveHistoryFileCount;
    private string targetPath = string.Empty;

    private string fileName = "PlayHistory.txt";

    //유저가 재생 종료한 시간, 해당 에피소드 재생 시간 텍스트로 저장
    void Awake()
    {
        path = Application.persistentDataPath + "/";
    }

	public void AddHistory()
	{
		string playedEpisodeId = PritevioPlatform.GetAppManager().GetEpId();
		string userId = PritevioPlatform.GetAccountManager().GetAccountId();
		string userProfileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();
		string playTime = PritevioPlatform.GetStopWatchTimer().GetElapseTimeSec().ToString();

		// Path shape is persistentDataPath/accountId_profileId_PlayHistory.txt; the same shape is
		// rebuilt in DeleteHistoryFile and isFileExists.
		string filePath = path + userId + "_" + userProfileId + "_" + fileName;

		string oldHistoryData = string.Empty;
		// The old contents must be read before the FileStream below opens with FileMode.Create,
		// which truncates the file.
		if (File.Exists(filePath))
		{
			string originHistoryData = File.ReadAllText(filePath);
			if (!string.IsNullOrEmpty(originHistoryData))
				oldHistoryData = EncryptingAndDecrypting.Security.Decrypting(originHistoryData, "PLAY_HISTORY_ENCRYPTION_KEY");
		}

		FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);

		System.DateTime time  = System.DateTime.Now;

        string month;
        // Each date part below 10 gets a leading zero so the stamp has the fixed form yyyy-MM-dd
        // HH:mm:ss.
        if (time.Month < 10)
            month = "0" + time.Month;
        else
            month = time.Month.ToString();

        string day;
        if (time.Day < 10)
            day = "0" + time.Day;
        else
            day = time.Day.ToString();

        string hour;
        if (time.Hour < 10)
            hour = "0" + time.Hour;
        else
            hour = time.Hour.ToString();

        string minute;
        if (time.Minute < 10)
            minute = "0" + time.Minute;
        else
            minute = time.Minute.ToString();

        string second;
        if (time.Second < 10)
            second = "0" + time.Second;
        else
            second = time.Second.ToString();

        //마지막 사용 시간
        string endwatching = time.Year + "-" + month + "-" + day +" " + hour + ":" + minute + ":" + second;
		// Start time is now minus the stopwatch's elapsed seconds; for example an end of 10:00:30
		// with 90 seconds elapsed gives a start of 09:59:00.
		System.DateTime lastday = time.AddSeconds(-System.Convert.ToDouble(PritevioPlatform.GetStopWatchTimer().GetElapseTimeSec()));

        if (lastday.Month < 10)
            month = "0" + lastday.Month;
        else
            month = lastday.Month.ToString();

        if (lastday.Day < 10)
            day = "0" + lastday.Day;
        else
            day = lastday.Day.ToString();

        if (lastday.Hour < 10)
            hour = "0" + lastday.Hour;
        else
            hour = lastday.Hour.ToString();

        if (lastday.Minute < 10)
            minute = "0" + lastday.Minute;
        else
            minute = lastday.Minute.ToString();

        if (lastday.Second < 10)
            second = "0" + lastday.Second;
        else
            second = lastday.Second.ToString();

        //시청 시작시간
        string startwatching = lastday.Year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second;

		// One record is episodeId,start,end,seconds followed by '#', so the decrypted log is a
		// list of '#'-terminated records.
		string dataList = playedEpisodeId + "," + startwatching + "," + endwatching + "," + playTime + "#";
		
		string historyData;
        if (string.IsNullOrEmpty(oldHistoryData))
        {
			Debug.Log("oldHistoryData null");
			historyData = dataList;
        }
        else
        {
			Debug.Log("oldHistoryData +++");
            historyData = oldHistoryData + dataList;
        }

		// The whole log, old records plus the new one, is encrypted as one string with the same
		// key string used for decrypting.
		string resultEncrypting = EncryptingAndDecrypting.Security.Encrypting(historyData, "PLAY_HISTORY_ENCRYPTION_KEY");

		sw.Write(resultEncrypting);
		sw.Flush();
		sw.Close();
		fs.Close();

	}

	public string ReadHistoryOrigin2()
	{
		string userId = PritevioPlatform.GetAccountManager().GetAccountId();
		ProfileData[] profileDataBundle = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();

		// Profiles are checked in bundle order and the first one with a file wins; if that file is
		// empty the method returns an empty string without looking at later profiles.
		for(int i = 0; i < profileDataBundle.Length; i++)
		{
			PDebug.Log("profileDataBundle[i] , " + i + " : " + profileDataBundle[i]);
			if(isFileExists(userId, profileDataBundle[i].pf_id))
			{
				PDebug.Log("profileDataBundle[i].pf_id : " + profileDataBundle[i].pf_id);
				PDebug.Log("targetPath : " + targetPath);

			    // targetPath was set by isFileExists in the condition just above, so it points at
			    // this profile's file.
			    StreamReader sr = new StreamReader(targetPath);
			    string originHistoryData = sr.ReadToEnd();

			    sr.Close();

				if (string.IsNullOrEmpty(originHistoryData))
				{
					return string.Empty;
				}
				else
				{
					string resultDecrypting = EncryptingAndDecrypting.Security.Decrypting(originHistoryData, "PLAY_HISTORY_ENCRYPTION_KEY");
					return resultDecrypting;
				}
			}
		}

	    return string.Empty;
	}

	public void DeleteHistoryFile()
	{
		string userId = PritevioPlatform.GetAccountManager().GetAccountId();
		string userProfileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();
		
		string filePath = path + userId + "_" + userProfileId + "_" + fileName;

		File.Delete (filePath);
	}

	private bool isFileExists(string accountId, string profileId)
	{
		string accoutProfilePath = path + accountId + "_" + profileId + "_" + fileName;

		// targetPath is cleared on every call, so after a miss it no longer holds an earlier
		// profile's path.
		if(targetPath != string.Empty)
			targetPath = string.Empty;
		
	    FileInfo fileInfo = new FileInfo(accoutProfilePath);

	    if (fileInfo.Exists)
	    {
			targetPath = accoutProfilePath;
	        return fileInfo.Exists;
	    }

	    return fileInfo.Exists;
	}
}
