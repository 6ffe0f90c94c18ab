/*
 * Groups string constants into nested structs by area: sign-up sources and account markers, report
 * objective types, product and skin image type codes, server reply text, quest ids and a lifetime
 * period value. Every member is const, so each struct serves only as a namespace for these values.
 */
using UnityEngine;

public class ConstClientData
{
	public struct AccountInfo
	{
			public const string signupPathSlp = "slp";
			public const string signupPathGoogle = "google";
			public const string signupPathFacebook = "facebook";

			public const string UDID_PW = "pw_";
			public const string UDID_EMAIL = "@guest.com";
			
			/// <summary>
			/// Compared as the upper-case string "Y".
			/// </summary>
			public const string SECESSION_Y = "Y";
	}

	public struct ReportLearningObjectiveType
	{
			public const string TIME = "time";
			public const string EPISODE = "episode";
			public const string SENTENCE = "sentence";
	}

	/// <summary>
	/// PERIOD_PRODUCT here is "all", while ConstAppInfo.PERIOD_PRODUCT is "Period_Product". The two
	/// same-named constants are not interchangeable.
	/// </summary>
	public struct ProductType
	{
			public const string ONE_DAY_SINGLE_EPISOE = "episode_1day";
			public const string PERIOD_PRODUCT = "all";
			public const string LEVEL = "level";
			public const string STEP = "step";
			public const string EPS = "eps";
			public const string EP = "ep";
			public const string STEPS = "steps";
			public const string LEVELS = "levels";
			public const string CATEGORY = "category";
			public const string CATEGORYS = "categorys";

	}
	
	public struct ProductName
	{
			public const string SINGLE_EPISODE = "pass_1day_episode";
	}

	public struct ServerMSG
	{
			public const string API_REWARD_MSG_SUCCESS = "success";
	}

	/// <summary>
	/// The codes are case-sensitive strings. "Ca" and "Cas" keep a capital C, and oneEp and
	/// twoMoreEp share their values with ProductType.EP and EPS.
	/// </summary>
	public struct SkinImageType
	{
			public const string ticket = "pass";
			public const string allEp = "epall";
			public const string oneEp = "ep";
			public const string twoMoreEp = "eps";
			public const string oneCa = "Ca";
			public const string twoMoreCa = "Cas";
			public const string obbevoLv = "obbevoLv";
			public const string oneStep = "step";
			public const string twoMorStep = "steps";
			public const string defaultUI = "default";
	}

	public struct TextAssetFileName
	{
			public const string STEP_FILE_NAME = "dla_S";
	}

	public struct Quest
	{
			public const string MISSION_LINK_BLANK = "N";
	}

	/// <summary>
	/// Each quest id value is identical to its constant's name.
	/// </summary>
	public struct ClientCheckingQuestId
	{
			// join
			public const string m_join = "m_join";
				
			// profile
			public const string m_profile_1st = "m_profile_1st";
				
			// card
			public const string m_rpt_card = "m_rpt_card";
				
			// report
			public const string m_rpt_report = "m_rpt_report";
				
			// stat
			public const string m_rpt_stat = "m_rpt_stat";
				
			// play game
			public const string m_play_ep_total5 = "m_play_ep_total5";
				
			// buy month 1st
			public const string m_buy_month_1st = "m_buy_month_1st";
				
			// buy month again
			public const string m_buy_month_again = "m_buy_month_again";

			// store review
			public const string m_store_review = "m_store_review";
				
			// sns fb like
			public const string m_sns_fb_like = "m_sns_fb_like";				

			// sns insta like
			public const string m_sns_insta_like = "m_sns_insta_like";
	}
    
	public struct Period {
		public const int LIFE_TIME_PERIOD = 10000;
    }
}
