/// <summary>
/// Groups the fixed names and codes for analytics logging: numbered custom dimensions, numeric
/// event category, action and label enums, and string constants for login status, screen names and
/// user type. Nothing here holds state or runs; callers pick values from these nested types and
/// pass them on. The event enums share a digit scheme. Each label lies in the ten-block of an
/// action, and each action lies in the hundred-block of a category, so related codes can be matched
/// by their digits.
/// </summary>
public struct GATYPE
{
	/// <summary>
	/// Starts at 1 and counts up by one, so Login_Status is 2, Episode_ID is 4 and Value is 10.
	/// Inserting a member shifts every later number.
	/// </summary>
	public enum DIMENSION
	{
		User_Type = 1, 
		Login_Status, 
		Screen_Referrer, 
		Episode_ID, 
		Step_ID, 
		Base_Screen, 
		Check_In_Day, 
		Mission_ID, 
		Product_ID, 
		Value
	}

	public struct EVENT
	{
		[System.Flags]
		public enum CATEGORY
		{
			/// <summary>
			/// Each category is a multiple of 100 (0x64 is 100, 0x384 is 900). There is no 800
			/// entry, so event_promo at 900 follows settings at 700.
			/// </summary>
			popup = 0x64, 
			purchase = 0xC8, 
			home = 0x12C, 
			gnb = 0x190, 
			parent = 0x1F4, 
			account = 0x258, 
			settings = 0x2BC, 
			event_promo = 0x384
		}

		[System.Flags]
		public enum ACTION
		{
			/// <summary>
			/// Actions fall in a category's hundred-block. For example, signup, gotoplay and sale
			/// (110 to 130) sit under popup at 100, and promo_popup through promo_badge (910 to
			/// 930) sit under event_promo at 900.
			/// </summary>
			signup = 110, 
			gotoplay = 120, 
			sale = 130, 
			pass = 210, 
			heart = 220, 
			step = 310, 
			episode = 320, 
			top = 410, 
			bottom_menu = 510, 
			info = 610, 
			push = 710, 
			promo_popup = 910, 
			promo_popup_unlock = 920, 
			promo_badge = 930
		}
		[System.Flags]
		public enum LABEL
		{
			/// <summary>
			/// Labels take the units after their action: 0x6F, 0x70 and 0x71 are 111, 112 and 113,
			/// and with login at 114 all four follow signup at 110.
			/// </summary>
			signup_slp = 0x6F, 
			signup_fb = 0x70, 
			signup_google = 0x71, 
			login = 114, 
			gotoplay_play = 0x79, 
			gotoplay_close = 0x7A, 
			sale_buy = 131, 
			sale_close = 132, 
			select = 211, 
			/// <summary>
			/// Hex and decimal are mixed here: 0xD4 to 0xD9 are 212 to 217, continuing after select
			/// at 211 under pass at 210.
			/// </summary>
			signup_purchase = 0xD4, 
			signup_signup = 0xD5, 
			pay_heart = 0xD6, 
			pay_cash = 0xD7, 
			pay_heart_complete = 0xD8, 
			pay_cash_complete = 0xD9, 
			ongoing_collect = 221, 
			completed_collect = 0xDE, 
			/// <summary>
			/// 0x137 to 0x13A are 311 to 314, under step at 310. Further down, 0x142, 0x144 and
			/// 0x145 are 322, 324 and 325, under episode at 320.
			/// </summary>
			play_all = 0x137, 
			play_episode = 0x138, 
			play_all_heart = 0x139, 
			play_episode_heart = 0x13A, 
			nextep = 321, 
			nextep_heart = 0x142, 
			/// <summary>
			/// Shares its name with ACTION.info, which is 610, but this one is 323, an episode
			/// label.
			/// </summary>
			info = 323, 
			completed = 0x144, 
			download_start = 0x145, 
			download_completed = 326, 
			pass = 411, 
			heart = 412, 
			parent = 413, 
			profile = 414, 
			login_info = 511, 
			shop = 512, 
			faq = 513, 
			settings = 514, 
			logout = 611, 
			signup = 612, 
			on = 711, 
			off = 712, 
			popup_obbevo_store = 911, 
			popup_lwd1_store = 912, 
			popup_lwd2_store = 913, 
			popup_lwd3_store = 914, 
			/// <summary>
			/// Unlock labels run in start and complete pairs from 921 to 928, all under
			/// promo_popup_unlock at 920.
			/// </summary>
			unlock_obbevo_start = 921, 
			unlock_obbevo_complete = 922, 
			unlock_lwd1_start = 923, 
			unlock_lwd1_complete = 924, 
			unlock_lwd2_start = 925, 
			unlock_lwd2_complete = 926, 
			unlock_lwd3_start = 927, 
			unlock_lwd3_complete = 928, 
			badge_obbevo = 931, 
			badge_lwd1 = 932, 
			badge_lwd2 = 933, 
			badge_lwd3 = 934
		}
	}

	/// <summary>
	/// Each value is the same text as its field name. Editing a value changes the string callers
	/// receive, while renaming a field does not.
	/// </summary>
	public struct LOGINSTATUS
	{
		public const string guest = "guest";

		public const string fb = "fb";

		public const string google = "google";

		public const string member = "member";
	}

	/// <summary>
	/// Screen names, each equal to its field name. The home_ screens come as triples (base, _step,
	/// _step_obj) for all, level1 to level4 and myep.
	/// </summary>
	public struct SCREEN
	{
		public const string splash_nick = "splash_nick";

		public const string splash_pritevio = "splash_pritevio";

		public const string signup_form = "signup_form";

		public const string profile_home = "profile_home";

		public const string profile_new = "profile_new";

		public const string profile_edit = "profile_edit";

		public const string checkin_board = "checkin_board";

		public const string checkin_giftinfo = "checkin_giftinfo";

		public const string home_all = "home_all";

		public const string home_all_step = "home_all_step";

		public const string home_all_step_obj = "home_all_step_obj";

		public const string home_level1 = "home_level1";

		public const string home_level1_step = "home_level1_step";

		public const string home_level1_step_obj = "home_level1_step_obj";

		public const string home_level2 = "home_level2";

		public const string home_level2_step = "home_level2_step";

		public const string home_level2_step_obj = "home_level2_step_obj";

		public const string home_level3 = "home_level3";

		public const string home_level3_step = "home_level3_step";

		public const string home_level3_step_obj = "home_level3_step_obj";

		public const string home_level4 = "home_level4";

		public const string home_level4_step = "home_level4_step";

		public const string home_level4_step_obj = "home_level4_step_obj";

		public const string home_myep = "home_myep";

		public const string home_myep_step = "home_myep_step";

		public const string home_myep_step_obj = "home_myep_step_obj";

		public const string unlock_parent = "unlock_parent";

		public const string unlock_profile = "unlock_profile";

		public const string unlock_upgrade = "unlock_upgrade";

		public const string unlock_heart = "unlock_heart";

		public const string unlock_event_promo = "unlock_event_promo";

		public const string shop_pass = "shop_pass";

		public const string shop_heartongoing = "shop_heartongoing";

		public const string shop_heartcompleted = "shop_heartcompleted";

		public const string parent_home = "parent_home";

		public const string parent_eplist = "parent_eplist";

		public const string parent_eplist_detail = "parent_eplist_detail";

		public const string parent_reportlist = "parent_reportlist";

		public const string parent_reportlist_detail = "parent_reportlist_detail";

		public const string parent_statlist = "parent_statlist";

		public const string parent_statlist_detail = "parent_statlist_detail";

		public const string ep_download = "ep_download";

		public const string ep_play = "ep_play";

		public const string ep_completed = "ep_completed";

		public const string ep_nextep = "ep_nextep";

		public const string ep_info = "ep_info";

		public const string information_login = "information_login";

		public const string information_guest = "information_guest";

		public const string settings = "settings";

		public const string faq = "faq";

		/// <summary>
		/// The same four suffixes recur in the event_promo_ screens below and in the popup_,
		/// unlock_ and badge_ labels of EVENT.LABEL.
		/// </summary>
		public const string promo_obbevo = "promo_obbevo";

		public const string promo_lwd1 = "promo_lwd1";

		public const string promo_lwd2 = "promo_lwd2";

		public const string promo_lwd3 = "promo_lwd3";

		public const string event_promo_obbevo = "event_promo_obbevo";

		public const string event_promo_lwd1 = "event_promo_lwd1";

		public const string event_promo_lwd2 = "event_promo_lwd2";

		public const string event_promo_lwd3 = "event_promo_lwd3";

		public const string gotoplay_level34 = "gotoplay_level34";

		public const string sale_1monthpass = "sale_1monthpass";
	}

	/// <summary>
	/// User type strings, each also equal to its field name.
	/// </summary>
	public struct USERTYPE
	{
		public const string free = "free";

		public const string cash = "cash";

		public const string heart = "heart";
	}
}
