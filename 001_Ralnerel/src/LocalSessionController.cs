/*
 * Decides whether the app may keep running offline by checking the device clock against the last
 * server date kept in encrypted player prefs. CheckLocalSession returns at once if a server date
 * has arrived during this run. Otherwise it fails if the device clock is earlier than the time of
 * the last passed check, if the stored server date is unreadable or more than 30 days old, or if
 * 500 or more offline plays are counted. Each failure shows an alert whose button reloads the
 * splash scene. A passing date check saves the current device time as the new lower bound.
 */
using UnityEngine;
using System;


public class LocalSessionController: MonoBehaviour
{
    string strLastServerRequestDate;
    bool bLocalSessionSuccess = false;
    bool bLocalSessionAbusingCheckSuccess = false;
    DateTime lastServerRequestDate;

    public void CheckLocalSession()
    {
        // All three results are reset on every call, so a pass from an earlier check cannot carry
        // over.
        strLastServerRequestDate = null; 
        bLocalSessionSuccess = false;
        bLocalSessionAbusingCheckSuccess = false;
        // BugFix [#75696] : 클라이언트 시간 정보를 사용하지 않고 서버에서 가져온 시간을 현재 시간으로 가지고 있는다.
        // 새로운 서버 타임이 넘어오면 로컬세션 채크 하지 않음
        if (PritevioPlatform.GetAppManager().GetPlatformDateTime().CheckNewServerDate())
        {
            // A server date received during this run counts as network access, so no alert is
            // shown and the offline play count is not checked.
            PDebug.Log(" localsession Pass ");
            return;
        }
        else
        {
            if (IsPassAbusingCheck())
            {
                // The device clock is used here because no server time exists on this path.
                DateTime dtNowTime = System.DateTime.Now;
                Debug.Log("!!!!!!! : " + GetPlayerPrefsLastServertDate());
                // TryParse uses the current culture, so the stored string must be readable in the
                // device's culture. An empty or missing value makes the parse fail, and the
                // restart alert follows.
                bool bResult = DateTime.TryParse(GetPlayerPrefsLastServertDate(), out lastServerRequestDate);

                if (!bResult)
                {
                    Debug.Log("앱 재시작");
                    string textNetwork = PritevioPlatform.GetLocalizeManager().ReturnId("alert_localsession_require_network");
                    string btn_str = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

                    AlertPopup Alert = AlertPopupController.GetAlertPopup();
                    Alert.PreventEasyClose();
                    Alert.Show(textNetwork, btn_str, RestartApp);
                    return;
                }

                // Example: a last server date of day D at 10:00 sets the limit at day D+30 at
                // 10:00. A device time on day D+24 passes; a time on day D+31 fails.
                CompareLocalSessionData(dtNowTime, lastServerRequestDate);
                
                if (bLocalSessionSuccess)
                {
                    Debug.Log(" localsession Pass ");
                    // This time becomes the floor for the next IsPassAbusingCheck, so turning the
                    // clock back to before this moment fails that check.
                    SetAbusePassDeviceDate(DateTime.Now);
                }
                else
                {
                    Debug.Log("CheckLocalSession else");
                    string textNetwork = PritevioPlatform.GetLocalizeManager().ReturnId("alert_localsession_require_network");
                    string btn_str = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

                    AlertPopup Alert = AlertPopupController.GetAlertPopup();
                    Alert.PreventEasyClose();
                    Alert.Show(textNetwork, btn_str,RestartApp);
                }
            }
            else
            {
                string textNetwork = PritevioPlatform.GetLocalizeManager().ReturnId("alert_localsession_doubt_time");
                string btn_str = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

                AlertPopup Alert = AlertPopupController.GetAlertPopup();
                Alert.PreventEasyClose();
                Alert.Show(textNetwork, btn_str, RestartApp);
            }

            // Runs whatever the outcome above, so after a failed date check a second alert can
            // also be requested.
            if (CheckOfflinePlayCount() == false)
            {
                Debug.Log("CheckOfflinePlayCount false");
                string textNetwork = PritevioPlatform.GetLocalizeManager().ReturnId("alert_localsession_require_network");
                string btn_str = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

                AlertPopup Alert = AlertPopupController.GetAlertPopup();
                Alert.PreventEasyClose();
                Alert.Show(textNetwork, btn_str, RestartApp);
            }
        }
    }

    #region abusing check
    /// <summary>
    /// Returns true when no device date has been saved yet, as on first run, or when the saved date
    /// is not later than now. It returns false only when the saved date lies in the future, which
    /// means the clock was moved backwards. A saved value that cannot be parsed makes
    /// DateTime.Parse throw.
    /// </summary>
    bool IsPassAbusingCheck()
    {
        string strDeviceDate = GetAbusePassDeviceDate();

        if (string.IsNullOrEmpty(strDeviceDate))
        {
            return true;
        }

        DateTime lastDeviceDate = DateTime.Parse(strDeviceDate);
        DateTime now = DateTime.Now;
        int result = DateTime.Compare(lastDeviceDate, now);

        if (lastDeviceDate <= now)
        {
            return true;
        }
        else if (result <= 0)
        {
            bLocalSessionAbusingCheckSuccess = true;
            return true;
        }
        else
        {
            bLocalSessionAbusingCheckSuccess = false;
            PDebug.Log(" Abusing localsession fail ");
            return false;
        }

    }

    /// <summary>
    /// The flag is set before the splash scene loads, so it is already true when that scene starts.
    /// </summary>
    void RestartApp()
    {
        SystemGlobal.firstMainLanding = true;
        Application.LoadLevel("OBBEVO_SplashScene");
    }
    #endregion

    void CompareLocalSessionData(DateTime pCurrent, DateTime pLast)
    {
        // Time of day is part of the comparison. With a last date of day D at 10:00, day D+30 at
        // 10:00 still passes, but day D+30 at 10:01 fails.
        const int DAY_OFFSET = 30;

        DateTime dt30DaysLater = pLast.AddDays(DAY_OFFSET);
        Debug.Log(dt30DaysLater.Date.ToShortDateString());
       
        int result = DateTime.Compare(pCurrent, dt30DaysLater);

        if (result <= 0)
        {
            bLocalSessionSuccess = true;
        }
        else
        {
            bLocalSessionSuccess = false;
        }
    }

    #region localStorage date save
    public void SetPlayerPrefsLastServerDate(string pLastServeDate)
    {
        PDebug.Log("SetPlayerPrefsLastServerDate 111111 : " + pLastServeDate);
        // The value is kept in three places. SystemGlobal.LocalDateSaveforLogout is the fallback
        // that GetPlayerPrefsLastServertDate returns when the pref is empty. PlatformDateTime
        // receives it and marks a new server time, which makes later CheckLocalSession calls
        // return early.
        SystemGlobal.LocalDateSaveforLogout = pLastServeDate;
        PritevioPlatform.GetAppManager().GetPlatformDateTime().SetNewServerTime(pLastServeDate);
		EncryptedPlayerPrefs.SetString("LocalSessionServerDate", pLastServeDate);
    }
    
    public string GetPlayerPrefsLastServertDate()
    {
		string serverDate = EncryptedPlayerPrefs.GetString("LocalSessionServerDate", string.Empty);
        if(string.IsNullOrEmpty(serverDate) && !string.IsNullOrEmpty(SystemGlobal.LocalDateSaveforLogout))
        {
            return SystemGlobal.LocalDateSaveforLogout;
        }
        else
        {
            return serverDate;
        }
    }

    void SetAbusePassDeviceDate(DateTime dateTime)
    {
        Debug.Log("dateTime.ToString() : " + dateTime.ToString());
		// The date is written with ToString in the current culture and read back with
		// DateTime.Parse, so both steps must run under the same culture.
		EncryptedPlayerPrefs.SetString("LocalSessionDeviceDate", dateTime.ToString());
	}
	
	string GetAbusePassDeviceDate()
    {
		return EncryptedPlayerPrefs.GetString("LocalSessionDeviceDate", string.Empty);
	}

    #endregion

    public void AddOfflinePlayCount()
    {
        Debug.Log("AddOfflinePlayCount");
		// The counter lives in encrypted player prefs, so the count survives restarts and
		// increases by one per call.
		int count = EncryptedPlayerPrefs.GetInt ("Offline_Play_Count", 0);
		count++;
		EncryptedPlayerPrefs.SetInt ("Offline_Play_Count", count);
    }

    bool CheckOfflinePlayCount()
    {
        // A count of 500 or more fails the check; 499 still passes.
        if (EncryptedPlayerPrefs.GetInt("Offline_Play_Count", 0) >= 500)
        {
            return false;
        }

        return true;
    }

    void InitializeOfflinePlayCount()
    {
        if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == true)
        {
			EncryptedPlayerPrefs.SetInt("Offline_Play_Count", 0);
        }

		EncryptedPlayerPrefs.SetInt("Offline_Play_Count", 0);
    }
}
