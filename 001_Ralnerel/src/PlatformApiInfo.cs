/// <summary>
/// Builds every server endpoint as a compile-time string: a private base address ending in a slash,
/// plus a path. Account, point and purchase calls use dotted method names, while report and quest
/// calls use slash-separated paths. Because these are public const strings, their text is copied
/// into any assembly compiled against them. Such callers must be rebuilt to pick up a changed base.
/// </summary>
public static class PlatformApiInfo
{
	// build server
	const string csServerUrl = "https://api.learnplatform.example/";
	
	// account
	public const string csUserCreateAccount = csServerUrl + "slp.user.account.create";
	/// <summary>
	/// Each endpoint appends its name directly to the base. The base already ends with "/", so a
	/// path must not start with one.
	/// </summary>
	public const string csUserSignupPathCheck = csServerUrl + "slp.user.account.chk.signup.path";
	public const string csUserAccountLogin = csServerUrl + "slp.user.account.login";
	public const string csUserAccountAllow = csServerUrl + "slp.user.account.allow.app";
	public const string csUserAccountForgotPassword = csServerUrl + "slp.user.account.forgot.password";
	public const string csUserForgotPasswordChange = csServerUrl + "slp.user.account.forgot.password.change";
	public const string csUserAccountInfo = csServerUrl + "slp.user.account.get.info";
	public const string csUserProfileAdd = csServerUrl + "slp.user.account.profile.add";
	public const string csUserProfileDelete = csServerUrl + "slp.user.account.profile.delete";
	public const string csUserProfileEdit = csServerUrl + "slp.user.account.profile.edit";
	public const string csUserProfileStatus = csServerUrl + "slp.user.account.profile.status";
	public const string csUserAccountSecession = csServerUrl + "slp.user.account.secession";
	public const string csUserProfileLimittime = csServerUrl + "slp.user.account.profile.edit.limittime";

	/// <summary>
	/// The extra spaces and tabs here are outside the literals and do not change the resulting
	/// strings.
	/// </summary>
	public const string csUserLoginPasswordChange =	csServerUrl + "slp.user.login.account.password.change";
	public const string csUserProfileImgUpload =		csServerUrl + "slp.user.account.profile.img.upload";
	
	// 리포트 통계
	public const string csReportStatisticsPlay	=	csServerUrl + "skw/report/english/usagestatistics/range";
	/// <summary>
	/// Report endpoints share the "skw/report/english/" prefix. They differ in their last segments:
	/// a range for usage statistics, a play rank, and a clear list.
	/// </summary>
	public const string csReportStatisticsRank	=	csServerUrl + "skw/report/english/episode/play/rank";
	public const string csEpisodeClearHistory	= 	csServerUrl + "skw/report/english/episodeClearList";
	
	//미션
	public const string csQuestsList 			= 	csServerUrl + "sen/quest/questRequestList";
	/// <summary>
	/// The quest list and quest complete endpoints share "sen/quest/" and differ only in the final
	/// segment.
	/// </summary>
	public const string csCompleteQuest		 	= 	csServerUrl + "sen/quest/questRequest";
	
	//포인트 
	public const string csCheckPoint = 	csServerUrl + "slp.user.get.my.point";
	
	// 게스트 계정 이메일, 비밀번호 획득
	public const string csGuestMemberJoin = 	csServerUrl + "slp.user.account.new.email.pwd";
	
	//구매 히스토리 조회
	public const string csPurchaseHistory =    csServerUrl + "slp.get.buy.history";
}
