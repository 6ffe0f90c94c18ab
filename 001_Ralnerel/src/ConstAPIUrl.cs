/*
 * Endpoint URLs held as compile-time constants, each the shared base URL plus a path.
 * BaseApiRequest strips the base and adds a leading slash to get the option table key, so a
 * constant finds its own options only if it starts with API_URL. OBBEVO holds the service
 * endpoints under sen/ and skw/ paths. Platform holds account, profile, point, purchase and coupon
 * calls, named with dotted method names.
 */
using UnityEngine;

public class ConstAPIUrl
{

	/// <summary>
	/// Ends with a slash because paths are appended without one; this whole prefix is what
	/// SetOptionData removes.
	/// </summary>
	public const string API_URL = "https://api.eduservice.example/";

	public struct OBBEVO
	{

		public const string APP_VERSION_CHECK = ConstAPIUrl.API_URL + "sen/app/ver";
		public const string RESOURCE_LIST = ConstAPIUrl.API_URL + "sen/app/res";
		/// <summary>
		/// PostRequest compares against this exact URL to keep the progress indicator hidden.
		/// </summary>
		public const string ACTION_LOG = ConstAPIUrl.API_URL + "sen/action/log";
		public const string ACTION_LOG_BUNDLE = ConstAPIUrl.API_URL + "sen/action/episodeBulkStore";

		public const string EPISODE_PLAY_HISTORY = ConstAPIUrl.API_URL + "sen/episode/episodePlayHistory";
		public const string PRODUCT_PERMISSION = ConstAPIUrl.API_URL + "sen/etc/productPerm";

        public const string QUEST_QUESTINFO = ConstAPIUrl.API_URL + "sen/quest/questRequestList";
        public const string QUEST_COMPLETEQUEST = ConstAPIUrl.API_URL + "sen/quest/questRequest";

		//report
		public const string csReportStatisticsPlay =ConstAPIUrl.API_URL + "skw/report/english/usagestatistics/range";
		public const string csReportStatisticsRank =ConstAPIUrl.API_URL + "skw/report/english/episode/play/rank";
		public const string csEpisodeClearHistory =ConstAPIUrl.API_URL + "skw/report/english/episodeClearList";

		public const string BUY_PRODUCT = ConstAPIUrl.API_URL + "sen/buy/buyProduct";

		public const string EPISODE_PERMISSION_LIST = ConstAPIUrl.API_URL + "sen/episode/permlistNew";
		
	}

	public struct Platform
	{
		/// <summary>
		/// The dotted name follows the base directly, so the option key here is
		/// /slp.user.account.create.
		/// </summary>
		public const string ACCOUNT_CREATE = ConstAPIUrl.API_URL + "slp.user.account.create";
		public const string CHECK_SIGNUP_PATH = ConstAPIUrl.API_URL + "slp.user.account.chk.signup.path";
		public const string ACCOUNT_LOGIN = ConstAPIUrl.API_URL + "slp.user.account.login";
		public const string ACCOUNT_FORGOT_PASSWORD = ConstAPIUrl.API_URL + "slp.user.account.forgot.password";
		public const string ACCOUNT_INFO = ConstAPIUrl.API_URL + "slp.user.account.get.info";
		public const string PROFILE_ADD = ConstAPIUrl.API_URL + "slp.user.account.profile.add";
		public const string PROFILE_DELETE = ConstAPIUrl.API_URL + "slp.user.account.profile.delete";
		public const string PROFILE_EDIT = ConstAPIUrl.API_URL + "slp.user.account.profile.edit";
		public const string ACCOUNT_SECESSION = ConstAPIUrl.API_URL + "slp.user.account.secession";
		public const string LOGIN_PASSWORD_CHANGE = ConstAPIUrl.API_URL + "slp.user.login.account.password.change";
		public const string PROFILE_IMGUPLOAD = ConstAPIUrl.API_URL + "slp.user.account.profile.img.upload";
		public const string CHECK_POINT = ConstAPIUrl.API_URL + "slp.user.get.my.point";
		public const string JOIN_GUEST_MEMBER = ConstAPIUrl.API_URL + "slp.user.account.new.email.pwd";
		public const string BUY_HISTORY = ConstAPIUrl.API_URL + "slp.get.buy.history";

		public const string COUPON_CREATE = ConstAPIUrl.API_URL + "slp.coupon.create";
		public const string COUPON_LIST = ConstAPIUrl.API_URL + "slp.coupon.list";
		public const string COUPON_USE = ConstAPIUrl.API_URL + "slp.coupon.use";

		public const string COUPON_MYCOUPONREGISTER = ConstAPIUrl.API_URL + "slp.coupon.myCouponRegi";
		public const string COUPON_MYCOUPONLIST = ConstAPIUrl.API_URL + "slp.coupon.myCouponList";
		public const string COUPON_USEHISTORY = ConstAPIUrl.API_URL + "slp.coupon.myCouponUseHistory";

	}
}
