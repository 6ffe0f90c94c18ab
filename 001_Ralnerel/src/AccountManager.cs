using UnityEngine;
using System.Collections.Generic;

public class AccountManager : MonoBehaviour
{
	// 로그인 기록 (EncryptedPlayerPrefs)
	const string KEY_EMAIL = "LoginEmail";
	const string KEY_PASSWORD = "LoginPassword";
	const string KEY_SIGNUP_PATH = "LoginSignupPath";
	const string KEY_ACCOUNT_ID = "LoginAccountId";
	const string KEY_ACCESS_TOKEN = "LoginAccessToken";

	AccountController accountController;
	ProfileManager profileManager;
	PointManager pointManager;

	// 회원가입 프로모션 진행 여부
	public bool promotionEvent = false;

	void Awake()
	{
		accountController = GetComponentInChildren<AccountController>();
		profileManager = GetComponentInChildren<ProfileManager>();
		pointManager = GetComponentInChildren<PointManager>();
	}

	public AccountController GetAccountController()
	{
		return accountController;
	}

	public ProfileManager GetProfileManager()
	{
		return profileManager;
	}

	public PointManager GetPointManager()
	{
		return pointManager;
	}

	public string GetAccountId()
	{
		return EncryptedPlayerPrefs.GetString(KEY_ACCOUNT_ID, string.Empty);
	}

	public string GetAccessToken()
	{
		return EncryptedPlayerPrefs.GetString(KEY_ACCESS_TOKEN, string.Empty);
	}

	public string GetEmail()
	{
		return EncryptedPlayerPrefs.GetString(KEY_EMAIL, string.Empty);
	}

	public string GetPassword()
	{
		return EncryptedPlayerPrefs.GetString(KEY_PASSWORD, string.Empty);
	}

	public string GetSignPathType()
	{
		return EncryptedPlayerPrefs.GetString(KEY_SIGNUP_PATH, string.Empty);
	}

	// 게스트 계정은 "<UDID><guestId>@guest.com" 형태의 이메일을 쓴다
	public bool IsGuestIdMember()
	{
		return GetEmail().EndsWith(ConstAccountInfo.UDID_EMAIL);
	}

	public bool IsCheckLoginRecord()
	{
		if (string.IsNullOrEmpty(GetAccountId()) || string.IsNullOrEmpty(GetAccessToken()))
			return false;

		return true;
	}

	public bool PromotionEvent()
	{
		return promotionEvent;
	}

	public void SetAccountLoginPlayerPref(string email, string password, string signupPath, string accountId, string accessToken)
	{
		EncryptedPlayerPrefs.SetString(KEY_EMAIL, email);
		EncryptedPlayerPrefs.SetString(KEY_PASSWORD, password);
		EncryptedPlayerPrefs.SetString(KEY_SIGNUP_PATH, signupPath);
		EncryptedPlayerPrefs.SetString(KEY_ACCOUNT_ID, accountId);
		EncryptedPlayerPrefs.SetString(KEY_ACCESS_TOKEN, accessToken);

		Messenger.Broadcast("OnLogin");
	}

	public void SetAccountNewPasswordPlayerPref(string password)
	{
		EncryptedPlayerPrefs.SetString(KEY_PASSWORD, password);
	}

	// 로그인 기록과 계정 데이터만 지운다 (화면 전환 없음)
	public void LogoutAccountOnlyData()
	{
		EncryptedPlayerPrefs.SetString(KEY_EMAIL, string.Empty);
		EncryptedPlayerPrefs.SetString(KEY_PASSWORD, string.Empty);
		EncryptedPlayerPrefs.SetString(KEY_SIGNUP_PATH, string.Empty);
		EncryptedPlayerPrefs.SetString(KEY_ACCOUNT_ID, string.Empty);
		EncryptedPlayerPrefs.SetString(KEY_ACCESS_TOKEN, string.Empty);

		profileManager.ResetPritevioPlatform();
		pointManager.ResetPritevioPlatform();
		PritevioPlatform.BuyManager.InitBuyHistoryData();
		PritevioPlatform.PermissionManager.SetPermissionData(new List<LevelPermissionData>());
		SystemGlobal.firstMainLanding = true;
	}

	// 로그아웃 후 스플래시부터 다시 시작한다
	public void LogoutAccount()
	{
		LogoutAccountOnlyData();

		Messenger.Broadcast(PEvent.ON_LOGOUT);
		Messenger.Broadcast(GUIEvent.LOG_OUT);

		SystemGlobal.firstMainLanding = true;
		Application.LoadLevel("OBBEVO_SplashScene");
	}
}
