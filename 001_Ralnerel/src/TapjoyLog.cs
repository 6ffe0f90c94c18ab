using UnityEngine;
using TapjoyUnity;

public class TapjoyLog : MonoBehaviour 
{
    private const string SDK_KEY = "YOUR_TAPJOY_SDK_KEY";
	public delegate void OnConnected();
	public static OnConnected onConnected;
	
    private static Tapjoy.OnConnectSuccessHandler connectSuccessHandler;
    private static Tapjoy.OnConnectFailureHandler connectFailureHandler;
    private int cNetworkFlag = -1;
    private int pNetworkFlag = -1;
	
	private static bool tryConnecting = false;
	
    // Use this for initialization
	void Awake () 
	{	
		Init();
    }
	
    void Update() 
	{
		if (Tapjoy.IsConnected || tryConnecting) return;
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            cNetworkFlag = 0;
        }
        else
        {
            cNetworkFlag = 1;
        }

        if (pNetworkFlag != -1)
        {
            if (cNetworkFlag != pNetworkFlag)
            {
                Connect();
            }
        }

        pNetworkFlag = cNetworkFlag;
    }
	
	private static bool IsTrackingEnable()
	{
		if (tryConnecting || Application.internetReachability == NetworkReachability.NotReachable || !Tapjoy.IsConnected)
			return false;
		
		return true;
	}

	public static void Init()
	{
		if (Tapjoy.IsConnected || tryConnecting) return;
		
	    Connect();
		
	    Tapjoy.OnConnectSuccess += delegate
	    {
	        Debug.Log("Tapjoy OnConnectSuccess");
			tryConnecting = false;
			
			if (onConnected != null)
			{
				onConnected.Invoke();
				onConnected = null;
			}
	    };
		
	    Tapjoy.OnConnectFailure += delegate
	    {
				Debug.Log("Tapjoy OnConnectFailure");
				tryConnecting = false;		
	    };
	}
	
	public static void Connect()
	{
	    if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        Tapjoy.SetDebugEnabled(false);
	 	Tapjoy.Connect(SDK_KEY);
		
	    tryConnecting = true;
	}
	
	public static void SetUserAccount(string account)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.SetUserID(account);
	}
	
	public static void SetUserProfileCount(int count)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.SetUserCohortVariable( 1, "Profile Count : " + count);
	}
	
	public static void SetPlayPermission(bool permission)
	{
		if (!IsTrackingEnable()) return;
		
		string perm = permission ? "Yes" : "No";
		
		Tapjoy.SetUserCohortVariable( 2, "Play Permission : " + perm);
	}
	
	public static void SetUserType(bool guest, string loginType = "")
	{
		if (!IsTrackingEnable()) return;
		
		string login = guest ? "Guest" : loginType;
		
		Tapjoy.SetUserCohortVariable( 3, "User Type : " + login);
	}
	
	public static void SetContentDownloadedCount(int count)
	{
		if (!IsTrackingEnable()) return;
		
		Tapjoy.SetUserCohortVariable( 4, "Downloaded Count : " + count );
	}
	
    public static void SetAppData(string version)
    {
		if (!IsTrackingEnable()) return;
		
        Tapjoy.SetAppDataVersion(version);
    }
	
	public static void SetPushAllow(bool allow)
	{
		Tapjoy.SetUserCohortVariable( 5, "Push : " + allow );
	}
	
	public static void PageView(string screenName)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Page View", screenName);
    }
	
	public static void ServiceFlow(string action, string param = "")
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Service Flow", action, param);
    }
	
	public static void DownloadStart(string stepId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Download Start", stepId);
		if (UserLog.episodeDownloadCount == 1)
		{
			Tapjoy.TrackEvent("Content", "Download Start - First", "elapse_day : " + UserLog.elapseDayFromFirstAppExecute, "app_open : " + UserLog.appExecuteCount);
			Tapjoy.TrackEvent("Content", "Download Start - First/epId", stepId);
		}
	}
	
	public static void DownloadSuccess(string stepId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Download Success", stepId);
    }
	
	public static void DownloadFail(string stepId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Download Fail", stepId);
    }
	
	public static void EpisodeStart(string epId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Episode Start", epId);
		Tapjoy.TrackEvent("Content", "Episode Start - continuous_play", epId, UserLog.continuousPlayCount.ToString());
		
		if (UserLog.episodePlayCount == 1)
		{
			Tapjoy.TrackEvent("Content", "Episode Start - First","elapse_day : " + UserLog.elapseDayFromFirstAppExecute, "app_open : " + UserLog.appExecuteCount);
			Tapjoy.TrackEvent("Content", "Episode Start - First/epId", epId);
		}
	}
	
	public static void EpisodePreviewPlay(string epId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Preview Episode Start", epId);
	}
	
	public static void EpisodeFinish(string epId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Episode Finish", epId);
    }
	
	public static void EpisodeExit(string epId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Content", "Episode Exit", epId);
    }
	
	public static void PointCharge(string chargeAction, int point)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Point", "Charge", chargeAction, value: point);
    }
	
	public static void PointSpend(string spendAction, int point)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Point", "Spend", spendAction, value: point);
    }
	
	public static void ProfileCreate(string birthYear)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Profile", "Create", birthYear);
		if (UserLog.profileCreateEventCount == 1) Tapjoy.TrackEvent("Profile", "Create - First", "elapse_day : " + UserLog.elapseDayFromFirstAppExecute, "app_open : " + UserLog.appExecuteCount);
    }
	
	public static void ProfileModify(string birthYear)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Profile", "Modify", birthYear);
		if (UserLog.profileModifyEventCount == 1) Tapjoy.TrackEvent("Profile", "Modify - First", "elapse_day : " + UserLog.elapseDayFromFirstAppExecute, "app_open : " + UserLog.appExecuteCount);
    }
	
	public static void ProfileRemove()
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Profile", "Remove", null, null, 0);
    }
	
	public static void AccountCreate(string loginType)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Account", "Create", loginType, UserLog.ROUTE_ACCOUNT_JOIN);
		Tapjoy.TrackEvent("Account", "Create / day,count", "elapse_day : " + UserLog.elapseDayFromFirstAppExecute, "app_open : " + UserLog.appExecuteCount);
    }
	
	public static void AccountBreak(string loginType)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Account", "Break", loginType);
    }
	
	public static void PurchaseTry(string productId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Billing", "Purchase Try", productId, UserLog.ROUTE_GOTO_SHOP);
    }
	
	public static void PurchaseComplete(string productId)
	{
		if (!IsTrackingEnable()) return;
		Tapjoy.TrackEvent("Billing", "Purchase Complete", productId, UserLog.ROUTE_GOTO_SHOP);
    }
}
