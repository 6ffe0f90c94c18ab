/// <summary>
/// Gathers string constants used as event names, keys and codes. Login, history, main-scene and
/// value-change events sit at top level. Nested groups hold quest duplicate types, profile events,
/// reward kinds, sound effect names, statistics API types and quest ids, and view events. Only the
/// values matter at runtime; the field names just let callers refer to them.
/// </summary>
public struct PEvent
{
	public const string ON_LOGIN = "OnLogin";
	public const string ON_QUICK_LOGIN = "OnQuickLogin";
	public const string ON_LOGOUT = "OnLogout";
	public const string ON_PLAY_HISTORY = "OnPlayHistory";
	public const string ON_TABLE_DATA_PREPARED = "OnTableDataPrepared";
	public const string ON_REQUEST_FAIL_NETWORK_UNREACHABLE = "OnRequestFailNetworkUnreachable";
	/// <summary>
	/// The value starts with upper-case "ON", unlike the "On" of its neighbours. String equality in
	/// C# is case-sensitive by default, so copy the value exactly.
	/// </summary>
	public const string ON_MAINSCENE_LANDING_END = "ONMainsceneLandingEnd";
	
	/// <summary>
	/// A literal "None" string, which is a distinct value rather than null or empty.
	/// </summary>
	public const string NONE = "None";
	
	/// <summary>
	/// This block switches to an "ON_MainScene_" underscore style for the main-scene opening, popup
	/// and recommendation sequence.
	/// </summary>
	public const string ON_MAINSCENE_OPENNING = "ON_MainScene_Openning";
	public const string ON_MAINSCENE_OPENNING_END = "ON_MainScene_Openning_End";
	public const string ON_MAINSCENE_POPUP_END = "ON_MainScene_Popup_End";
	
	public const string ON_MAINSCENE_RECOMMEND = "ON_MainScene_Recommend";
	public const string ON_MAINSCENE_COMPLETE_SCROLL = "ON_MainScene_Complete_Scroll";
	public const string ON_MAINSCENE_COMPLETE_EFFECT = "ON_MainScene_Complete_Effect";
	public const string ON_MAINSCENE_RECOMMEND_SCROLL = "ON_MainScene_Recommend_Scroll";
	public const string ON_MAINSCENE_RECOMMEND_EFFECT = "ON_MainScene_Recommend_Effect";
	public const string ON_MAINSCENE_RECOMMEND_FINISH = "ON_MainScene_Recommend_Finish";

	public const string ON_CHANGE_POINT_VALUE = "OnChangePointValue";
	public const string ON_CHANGE_SHOP_VALUE = "OnChangeShopValue";
	
	/// <summary>
	/// Starts with a lower-case letter, unlike the event names around it. It sits at top level,
	/// although the other quest ids are in StatisticsType.
	/// </summary>
	public const string TODAY_ATTENDANCE_QUESTID = "toDayAttendanceQuestID";
	

	/// <summary>
	/// Short period codes, all lower-case: "day", "week" and "checkin".
	/// </summary>
	public struct DuplicateType
	{
		public const string DUPLICATE_DAILY = "day";
		public const string DUPLICATE_WEEKLY = "week";
		public const string DUPLICATE_CHECKIN = "checkin";
	}


	public struct Profile
	{
		public const string ON_PROFILEDATAREFRESH = "OnProfileDataRefresh";
		public const string ON_PROFILE_REMOVE = "OnProfileRemove";
		public const string ON_PROFILE_DATA_CHANGE = "OnProfileDataChange";
		public const string ON_PROFILE_SELECTED_CHANGE = "OnProfileSelectedChange";
	}

	/// <summary>
	/// Lower-case reward kinds, point or episode.
	/// </summary>
	public struct RewardType
	{
		public const string REWARD_POINT = "point";
		public const string REWARD_EPISODE = "episode";
	}

	/// <summary>
	/// Each value carries a two-digit numeric prefix. This struct does not keep them in numeric
	/// order: LETSGO's 09 comes after 31.
	/// </summary>
	public struct SoundEff
	{
		public const string ON_SOUND_CLICK		= "01_Button_touch_01";
		public const string ON_SOUND_BACK 		= "04_event_back";
		public const string ON_SOUND_ALERT 		= "05_Notice_alert";
		public const string ON_SOUND_POPUP 		= "06_event_popup";
		public const string ON_SOUND_YEA 		= "08_pritevio_boots_sound";
		public const string ON_SOUND_RECOM 		= "15_recom_app_icon";
		public const string ON_SOUND_ACTIVE 	= "26_EP_activated";
		public const string ON_SOUND_POINT 		= "28_point_get";
		public const string ON_SOUND_GIFT 		= "29_gift_get";
		public const string ON_SOUND_OPEN 		= "30_modal_open";
		public const string ON_SOUND_CLOSE 		= "31_Modal_close";
		public const string ON_SOUND_LETSGO		=  "09_main_pritevio_03";
		public const string ON_SOUND_FLIPBOOK 	= "32_step_open";
	}

	/// <summary>
	/// Values mix casing: "Play_Period" and "Play_All" against lower-case "rank".
	/// </summary>
	public struct StatisticsAPIType
	{
		public const string PLAY_PERIOD = "Play_Period";
		public const string PLAY_ALL = "Play_All";
		public const string RANK = "rank";
	}

	/// <summary>
	/// The quest ids share an "m_stat_" prefix and a "_new" suffix; STATISTICS_Date does not follow
	/// that pattern.
	/// </summary>
	public struct StatisticsType
	{
		public const string STATISTICS_PLAYTIME_QUESTID = "m_stat_time_new";
		public const string STATISTICS_PLAYCOUNT_QUESTID = "m_stat_play_new";
		public const string STATISTICS_PLAYWORD_QUESTID = "m_stat_word_new";
		public const string STATISTICS_PLAYRANKEPISODE_QUESTID = "m_stat_rank_new";
		public const string STATISTICS_Date = "statistics_date";
	}
	
	/// <summary>
	/// Two view events, one for the parent view and one for the main view.
	/// </summary>
	public struct View
	{
		public const string ON_SHOW_PARENT = "OnShowParent";
		public const string ON_SHOW_MAIN = "OnShowMain";
	}
}
