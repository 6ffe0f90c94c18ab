/*
 * Gathers app-wide constants as compile-time values: app and platform app ids, connection state
 * names, length limits for passwords and profile names, timing and count limits, product and
 * promotion ids, popup and banner event keys, scene names and the addresses of remote XML data
 * files. Nothing here holds state or runs code; other classes read these values directly by name.
 */
using UnityEngine;

public class ConstAppInfo
{
	//====================App info 정의 부분 =====================//
	public const string appId = "1000000001";
	public const string reportAppId = "1000000000";
	public const string device = "android";
	
	public const string LANG_PRODUCT_ID = "lanpack";

	public const string deviceStateWifi = "wifi";
	public const string deviceState3G = "3G";
	public const string deviceStateNotConnect = "NotConnect";
	
	/// <summary>
	/// Password bounds are 6 and 20 characters; profile names share the 20 upper bound.
	/// </summary>
	public const int maxPasswordLength = 20;
	public const int minPasswordLength = 6;
	public const int maxProfileNameLength = 20;
	
	public const string ACCOUNT_SECESSION_DEFAULT_REASON = "none";
	
	
	public const float serverRequestWaitTime = 8.0f;
	
	
	public const double locallSessionDay = 30;	// 1달 (일수)
	public const double offlineModeMaxPlayCount = 500;	// 오프라인 모드시 플레이 타임 (분)
	
	public const int popupCount = 3;	// 팝업 개수 최대 3개 2013.08.02
	public const int toastPopupCount = 3;
	public const int MAX_PROFILE_COUNT = 3;	
	
	public const int MAX_PRODUCT_LIST_COUNT = 6;
	
	public const string EP_END = "ep_end";

	public const string PERIOD_PRODUCT = "Period_Product";
	public const string SOLO_EPISODE_PRODUCT = "SOLO_EPISODE_Product";
	public const string PASS_LIFETIME = "Pass_lifetime";
	public const string PASS_UPGRADE = "Pass_upgrade";
	
	/// <summary>
	/// A string, not a number, so compare it as text.
	/// </summary>
	public const string PASS_TODAY = "0";
	
	/// <summary>
	/// These two scene names have the same values as ConstSystemData.SCENE_NAME_SPLASH and
	/// SCENE_NAME_PLATFORM_MAIN, so renaming a scene means updating both classes.
	/// </summary>
	public const string SCENENAME_SPLASH = "OBBEVO_SplashScene";
	public const string OBBEVO_MAIN_SCENE = "Obbevo_Main_Scene";
	
	//type_position_popup
	public const string EVENT_POPUP_CANCEL = "type_cancel";
	public const string EVENT_POPUP_EVENT = "type_event";	
	
	public const string BANNER_ON_CLICK = "type_banner_on_click";	
	public const string BANNER_ON_NON_CLICK = "type_banner_on_non_click";	
	public const string BANNER_Off = "type_banner_off";	
	
	public const string EVENT_POPUP_LOGIN = "login";
	public const string EVENT_POPUP_PURCHASE_HISTORY = "purchase_history";
	public const string EVENT_POPUP_PURCHASE_LIFETIME = "purchase_lifetime";
	
	public const string EVENT_POPUP_ADD_PROFILE = "add_profile";
	public const string EVENT_POPUP_EDIT_PROFILE = "edit_profile";
	
	public const string EVENT_POPUP_CHECK_REPORT = "check_report";
	public const string EVENT_POPUP_CHECK_PLAYGAME = "check_playgame";
	
	public const float GATE_KEEPER_TIME = 0.7f;		// 정보 데이터를 가져오는 제한 시간
	
	// Plugin Permission
	public const string PERMISSION_UPDATE = "Update";
	
	//------------------------------------------------------------------------
	public struct PlatformApps
	{
			// Platform App
			// DLA S1
			public const string DLA_S1_APPID = "1000000003";
			
			// DLA S2
			public const string DLA_S2_APPID = "1000000004";
			
			// DLA S3	
			public const string DLA_S3_APPID = "1000000005";
			
			// OBBEVO 
			public const string OBBEVO_APPID = "1000000001";
	}
	
	/// <summary>
	/// Locations of the remote XML data files. COUPON_DATA_PATH ends in a slash and is a folder
	/// prefix that still needs a file name, while COUPON_DATA_PATH_DEFAULTLANG names one complete
	/// file.
	/// </summary>
	public struct PATH
	{
		public const string STATUS_DATA_PATH = "http://cdn.contentstore.example/obbevo/data/obbevo_service_status.xml";
		public const string PRODUCT_DATA_PATH = "http://cdn.contentstore.example/obbevo/data/product_obbevo.xml";
		public const string PROMOTION_DATA_PATH = "http://cdn.contentstore.example/obbevo/data/ralnerel_event_popup.xml";
		public const string EVENT_DATA_PATH = "http://cdn.contentstore.example/obbevo/data/obbevo_eventlist.xml";
		public const string SERVICE_DATA_PATH = "http://cdn.contentstore.example/obbevo/data/obbevo_service.xml";

		public const string COUPON_DATA_PATH = "http://cdn.contentstore.example/PLATFORM/data/couponString/";
		public const string COUPON_DATA_PATH_DEFAULTLANG = "http://cdn.contentstore.example/PLATFORM/data/couponString/coupon_string_obbevo_en.xml";
	}
	
	public struct Event
	{
			public const string OPEN_PROMO_POPUP= "popup";
			public const string GO_TO_PAGE = "gotopage";
	}
	public const string PRODUCTID_LIFE_TIME = "pass_lifetime_all";
	public const string PRODUCTID_YEAR_TIME = "pass_1year_all";
	public const string PRODUCTID_MON_TIME = "pass_1mon_all";
	public const string PROMOTIONID_LEAD34 = "leadplay_promotion";
	public const string PROMOTIONID_1MONTH = "1month_sale_promotion";
	public const string EVENT_ID_DEFAULT = "default";
	/// <summary>
	/// Slash-separated node paths in the same form as the XPath strings OBBEVOServiceDataParser
	/// passes to SelectSingleNode.
	/// </summary>
	public const string SHOP_DEFAULT_PATH = "root/shop_data/shop";
	public const string SHOP_EVENT_PATH = "root/shop_data/event_shop";
}
