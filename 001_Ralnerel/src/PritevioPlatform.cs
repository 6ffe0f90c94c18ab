/*
 * Persistent singleton that gathers the app's managers and exposes them through static getters and
 * properties. Awake keeps the first instance, marks it to survive scene loads, and finds each
 * manager among its child components. A later duplicate sets
 * ApiRequestController.offlineController to null and destroys itself. The statics are assigned
 * only in Awake, so every accessor returns null until the first instance has awoken, and the
 * coupon and cut scene code chains through them directly. Awake also sets encryption keys, spawns
 * the episode manager prefab, adds sound players and binds Google billing, and the navigation UI
 * is hidden again every frame and on pause and focus changes.
 */
using UnityEngine;

public class PritevioPlatform : MonoBehaviour 
{
	/// <summary>
	/// Shared through the static accessors below and assigned once, in the first instance's Awake.
	/// </summary>
	private static AppManager appManager;
	private static ContentResourceController contentResourceController;
	private static AccountManager accountManager;
	private static SceneManager sceneManager;
	private static PopupManager popupManager;
	private static RalnerelPopupManager ralnerelPopupManager;
	private static LocalizeManager localizeManager;
	private static TableDataManager tableDataManager;
	private static StopWatchTimer playTimeStopWatch;
	private static ReportManager reportManager;
	private static QuickPopupManager quickPopupManager;
	private static QuestsController questsController;
	private static PageSelector pageSelector;
	private static CheckOpenPromotionNotice checkOpenPromotionNotice;
	private static ApiRequestController apiRequestController;
	private static FlowController flowController;
	private static CouponManager couponManager;
	private static BuyManager buyManager;
	private static PermissionManager permissionManager;
	
	/// <summary>
	/// The first PritevioPlatform to wake. Any later one is destroyed in its own Awake.
	/// </summary>
	private static PritevioPlatform instance;

	private void Awake()
	{
		if (instance != null)
		{
			// Runs before the duplicate is destroyed. The surviving instance and the statics stay
			// unchanged.
			ApiRequestController.offlineController = null; // 디어라 새로운 세션구조 적용
			DestroyImmediate(this.gameObject);
			return;
		}
		
		instance = this;
		// Keeps this object, and so every child manager found below, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		DisableSoftKey.DisableNavUI();
		// Caps rendering at 60 frames per second.
		Application.targetFrameRate = 60;

		Debug.Log(" PritevioPlatform Awake ");

		DontDestroyOnLoad(transform.gameObject);
		
		// Initialised before any manager lookup below.
		Ralnerel.RalnerelApplicationContext.Init();
		
		// GetComponentInChildren also searches this object itself and returns null when nothing
		// matches, and that null would then be what the matching getter returns.
		appManager = (AppManager)GetComponentInChildren(typeof(AppManager));		
		contentResourceController = (ContentResourceController)GetComponentInChildren(typeof(ContentResourceController));
		apiRequestController = (ApiRequestController)GetComponentInChildren(typeof(ApiRequestController));
		accountManager = (AccountManager)GetComponentInChildren(typeof(AccountManager));
		
		sceneManager = (SceneManager)GetComponentInChildren(typeof(SceneManager));
		popupManager = (PopupManager)GetComponentInChildren(typeof(PopupManager));
		ralnerelPopupManager = (RalnerelPopupManager)GetComponentInChildren(typeof(RalnerelPopupManager));
		localizeManager = (LocalizeManager)GetComponentInChildren(typeof(LocalizeManager));
		tableDataManager = (TableDataManager)GetComponentInChildren(typeof(TableDataManager));
		
		// The stopwatch is created here rather than found. CutSceneManager reads its elapsed
		// seconds to compute play time.
		playTimeStopWatch = (StopWatchTimer)(gameObject.AddComponent(typeof(StopWatchTimer)));
		
		quickPopupManager = (QuickPopupManager)GetComponentInChildren(typeof(QuickPopupManager));
		questsController = (QuestsController)GetComponentInChildren(typeof(QuestsController));
		pageSelector = (PageSelector)GetComponentInChildren(typeof(PageSelector));
		reportManager = (ReportManager)GetComponentInChildren(typeof(ReportManager));
		checkOpenPromotionNotice = (CheckOpenPromotionNotice)GetComponentInChildren(typeof(CheckOpenPromotionNotice));
		
		flowController	 = (FlowController)GetComponentInChildren(typeof(FlowController));
		
		couponManager = (CouponManager)GetComponentInChildren(typeof(CouponManager));		
		buyManager = (BuyManager)GetComponentInChildren(typeof(BuyManager));		
		permissionManager = (PermissionManager)GetComponentInChildren(typeof(PermissionManager));
		// Five key strings are set for EncryptedPlayerPrefs before the prefab, sound and billing
		// setup below.
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "PLACEHOLDER_KEY_0";
		EncryptedPlayerPrefs.keys[1] = "PLACEHOLDER_KEY_1";
		EncryptedPlayerPrefs.keys[2] = "PLACEHOLDER_KEY_2";
		EncryptedPlayerPrefs.keys[3] = "PLACEHOLDER_KEY_3";
		EncryptedPlayerPrefs.keys[4] = "PLACEHOLDER_KEY_4";

		AddMgrEpisode();
		AddSoundPlayer();
		InitBilling();

		Debug.Log( "PritevioPlatform Awake End" );
	}

	// google billing binding
	private void InitBilling()
	{
		// The purchase requester proxy is bound before GoogleBilling.Init runs.
		Ralnerel.Billing.GoogleBilling.GetProvider().BindingPurchaseRequester(new PlatformPurchaseRequestProxy());
		Ralnerel.Billing.GoogleBilling.Init();
	}

	private void AddMgrEpisode()
	{
		// 디어라에서 Mgr_Episode는 빌드 사이즈를 줄이기 위해 resource로 변경한 후 런타임에 생성하는 방식으로 강제 변경
		GameObject mgrEpisodePrefab = Resources.Load("Mgr_Episode") as GameObject;
		
		// If the prefab is missing from Resources, nothing is created and Awake carries on.
		if (mgrEpisodePrefab == null) return;

		GameObject mgrEpisode = Instantiate(mgrEpisodePrefab) as GameObject;
		
		mgrEpisode.name = "Mgr_Episode"; // 클론 명칭 제거
	}

	#region Public API
	public static void PostRequest(BaseApiRequest baseApiData)
	{
		// Forwards to the child ApiRequestController. Calling it before Awake has found that
		// controller throws a NullReferenceException.
		apiRequestController.PostRequest(baseApiData);
	}

	public static AppManager GetAppManager()
	{
		return appManager;
	}
		
	public static ReportManager GetReportManager()
	{
		return reportManager;
	}
	
	public static TableDataManager GetTableData()
	{
		return tableDataManager;
	}
		
	public static LocalizeManager GetLocalizeManager()
	{
		return localizeManager;
	}
		
	public static AccountManager GetAccountManager()
	{
		return accountManager;
	}	
	
	public static SceneManager GetSceneManager() 
	{
		return sceneManager;
	}
	
	public static PopupManager GetPopupManager() 
	{
		return popupManager;
	}
	
	public static RalnerelPopupManager GetRalnerelPopupManager() 
	{
		return ralnerelPopupManager;
	}
	
	public static ContentResourceController GetContentResourceController() 
	{
		return contentResourceController;
	}
		
	public static StopWatchTimer GetStopWatchTimer()
	{
		return playTimeStopWatch;
	}
			
	public static QuickPopupManager GetQuickPopupManager()
	{
		return quickPopupManager;
	}
	
	public static QuestsController GetQuestsController()
	{
		return questsController;
	}
	
	public static PageSelector GetPageSelector()
	{
		return pageSelector;
	}

	public static FlowController GetFlowController()
	{
		return flowController;
	}
	
	public static CheckOpenPromotionNotice GetCheckOpenPromotionNotice()
	{
		return checkOpenPromotionNotice;
	}
	
	public static CouponManager GetCouponManager()
	{
		return couponManager;
	}
	
	/// <summary>
	/// Property form of a static; the coupon popups reach buy history through it.
	/// </summary>
	public static BuyManager BuyManager
	{
		get
		{
			return buyManager;
		}
	}
	
	public static PermissionManager PermissionManager
	{
		get
		{
			return permissionManager;
		}
	}

	#endregion	//Public API

	#region Window Setting
	/// <summary>
	/// Returns the same field as GetAccountManager.
	/// </summary>
	public static AccountManager AccountManager
	{
		get
		{
			return accountManager;
		}
	}
	
	public static ApiRequestController ApiRequestController
	{
		get
		{
			return apiRequestController;
		}
	}
	#endregion

	/// <summary>
	/// Hides the navigation UI again every frame, and also on pause and focus changes below.
	/// </summary>
	private void Update()
	{
		DisableSoftKey.DisableNavUI();
	}

	private void OnApplicationPause(bool pause)
	{
		DisableSoftKey.DisableNavUI();
	}

	private void OnApplicationFocus()
	{
		DisableSoftKey.DisableNavUI();
	}
	
	/// <summary>
	/// Both sound players are added to this persistent object, so they outlive scene loads with it.
	/// </summary>
	private void AddSoundPlayer()
	{
		gameObject.AddComponent<ObbevoSoundPlayer>();
		gameObject.AddComponent<RALNERELSoundPlayer>();
	}
}
