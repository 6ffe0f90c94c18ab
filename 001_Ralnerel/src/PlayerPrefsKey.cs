/// <summary>
/// Player prefs key.
/// Profile Setting 관련 각 단말 저장값
/// </summary>
public struct PlayerPrefsKey
{
	/// <summary>
	/// Every key below starts with this same text but writes it out in full instead of
	/// concatenating PREFIX. Editing PREFIX alone changes no key.
	/// </summary>
	public const string PREFIX = "gui.";

	/// <summary>
	/// Keys grouped under Int. The String group below uses the same "gui." prefix, so a key name
	/// must stay unique across both groups.
	/// </summary>
	public struct Int
	{
		public const string LOGIN_STATUS = "gui.loginStatus";
		public const string EPISODE_VERSION = "gui.episodeVersion";
		public const string EPISODE_FINISH_COUNT = "gui.episodeFinishCount";
		public const string EPISODE_PLAY_COUNT = "gui.episodePlayCount";
		public const string USER_ACTION = "gui.userAction";		// 서버 로그용 유저 액션 코드
		public const string VERIFIED_PHONE_NUMBER = "gui.verifiedPhoneNumber";
		public const string VERIFIED_EMAIL = "gui.verifiedEmail";
		public const string EDUCATION_LEVEL = "gui.educationLevel";
		public const string TUTORIAL_FINISH = "gui.tutorialFinish";
		public const string GUEST_ACCOUNT = "gui.guestAccount";
		public const string TUTORIAL_EPISODE_COMPLETE = "gui.tutorialEpisodeComplete";
		/// <summary>
		/// These two add a second dotted level, "gui.tutorial.", unlike the flat keys around them.
		/// </summary>
		public const string TUTORIAL_IMAGE_EPISODELIST = "gui.tutorial.episodeList";
		public const string TUTORIAL_IMAGE_PARENT = "gui.tutorial.parentMenu";
	}
	/// <summary>
	/// Keys grouped under String. Changing a value means code looking up the new key no longer
	/// finds anything saved under the old one.
	/// </summary>
	public struct String
	{
		public const string EMAIL = "gui.email";
		public const string PW = "gui.pw";
		public const string TOKEN_ACCOUNT = "gui.tokenAccount";
		public const string TOKEN_PROFILE = "gui.tokenProfile";		// 멤버에는 Profile과 Account 캐시값 구분이 있기 때문에 별도 정의
		public const string NICK = "gui.nick";
		public const string GENDER = "gui.gender";
		public const string WHO_AMI_I = "gui.whoAmI";
		public const string BIRTH = "gui.birth";
		public const string NATIONAL_CODE = "gui.nationalCode";
		public const string PHONE_NUMBER = "gui.phoneNumber";
		public const string LOGIN_TYPE = "gui.loginType";
		public const string UID = "gui.uid";
		public const string PROFILE_ID = "gui.profileId";
		public const string PROFILE_LIST = "gui.profileList";
		public const string SHOW_AGAIN_POPUP = "gui.showAgain";
		public const string SHOW_DATE_POPUP = "gui.showDate";
		public const string PUSH_ID = "gui.pushId";

		/// <summary>
		/// Settings keys use a "gui.setting." level. SETTING_SUBTITLE and SETTING_SUBTITLE_ON are
		/// separate keys.
		/// </summary>
		public const string SETTING_AUDIO = "gui.setting.audio";
		public const string SETTING_SUBTITLE = "gui.setting.subtitle";
		public const string SETTING_BGM = "gui.setting.bgm";
		public const string SETTING_PUSH = "gui.setting.push";
		public const string SETTING_SUBTITLE_ON = "gui.setting.subtitleOn";

		public const string LATEST_PLAY_EPISODE = "gui.latestPlayEpisode";
		public const string LATEST_PLAY_ABC = "gui.latestPlayAbc";
		
		public const string EPISODE_PERMISSION_LIST = "gui.episodePermissionList";
	}
}
