/*
 * Stores the push-notification choice in PlayerPrefs: 0 means not chosen yet, 1 allowed and 2
 * refused. Every change is sent to TapjoyLog as well. A choice made offline is flagged by
 * SaveOffLineModePushAllow and applied by SaveDataPushServer once the network is back.
 * SaveOriginLocalPushAllow and RecoveryLocalPushAllow save the stored value and later restore it.
 */
using UnityEngine;


public class AppPushController
{
    /// <summary>
    /// Zero means nothing was saved, and in that case RecoveryLocalPushAllow leaves the pref
    /// unchanged.
    /// </summary>
    int localAppPushAllow = 0;
    public void SaveOffLineModePushAllow()
    {
        if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == true)
        {
            return;
        }

        PlayerPrefs.SetInt("OFFLINE_APP_PUSH_ALLOW", 1);
    }

    public void SaveDataPushServer()
    {
        if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == false)
        {
            return;
        }

        // Returns unless an offline choice is waiting. The flag is cleared before the stored value
        // is applied, so each offline choice is sent only once.
        if (PlayerPrefs.GetInt("OFFLINE_APP_PUSH_ALLOW", 0) != 1)
        {
            return;
        }

        PlayerPrefs.SetInt("OFFLINE_APP_PUSH_ALLOW", 0);

        // The stored value is sent again only if it is 1 or 2; a value of 0 sends nothing to
        // TapjoyLog.
        int iValue = PlayerPrefs.GetInt("APP_PUSH_ALLOW", 0);
        PlayerPrefs.SetInt("OFFLINE_APP_PUSH_ALLOW", 0);
        // UI 1, 2 가  server value  2 , 1 
        if (iValue == 1)
        {
            SetClientLocalAppPushAllow(true);
            TapjoyLog.SetPushAllow(true);
        }
        else if (iValue == 2)
        {
            SetClientLocalAppPushAllow(false);
            TapjoyLog.SetPushAllow(false);
        }
    }

    // Message 받을 때 기존 상태 유지
    public void SaveOriginLocalPushAllow()
    {
        localAppPushAllow = GetAppPushAllow();
    }

    public void RecoveryLocalPushAllow()
    {
        if (localAppPushAllow != 0)
        {
            PlayerPrefs.SetInt("APP_PUSH_ALLOW", localAppPushAllow);
        }
    }

    public bool IsOpenExclusiveAppPush()
    {
        int Allow = GetAppPushAllow();

        // Returns true only when the user has never made a choice.
        if (Allow == 0)
        {
            return true;
        }
        return false;
    }

    public int GetAppPushAllow()
    {
        return PlayerPrefs.GetInt("APP_PUSH_ALLOW", 0);
    }
    

    public void SetNativeAppPushAgree(bool agreeValue)
    {
        SetClientLocalAppPushAllow(agreeValue);
        TapjoyLog.SetPushAllow(agreeValue);
    }

    void SetClientLocalAppPushAllow(bool allow)
    {
        if (allow)
        {
            PlayerPrefs.SetInt("APP_PUSH_ALLOW", 1);
        }
        else
        {
            PlayerPrefs.SetInt("APP_PUSH_ALLOW", 2);
        }
    }
}
