using System;
using Program.Tests.Backend;
using Program.Tests.PlatformFlows.StartUp;
using Program.Tests.PlatformFlows.MainScene;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.Joins
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;
	using Server = Program.Tests.PlatformFlows.StartUp.Server;
	using TestBackend = Program.Tests.Platform.TestBackend;

	/// <summary>Parts of the platform that hand their results on to the part that reads them: the version check to the
	/// force-update check, a join or a login to the flows that load the account, a cached reply to the offline limit, the
	/// option page's push switch to its handler.</summary>
	[Collection("engine")]
	public class JoinTests : MainSceneTest
	{
		static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 2000 && !done(); i++)
				EngineLoop.RunFrames(1);
		}

		static string Label(string id)
		{
			return PritevioPlatform.GetLocalizeManager().ReturnId(id);
		}

		/// <summary>A new account of the backend stand-in logged in (no login record before, so no account switch).</summary>
		static string NewAccount(string email, string password)
		{
			ApiResultData created = null, login = null;
			AccountController accounts = PritevioPlatform.GetAccountManager().GetAccountController();
			accounts.NotPasswordLenCheckAccountCreate(email, password, "slp", r => created = r);
			RunUntil(() => created != null);
			accounts.GuestAccountLogin(email, password, "slp", r => login = r);
			RunUntil(() => login != null);
			Assert.True(login.Success());
			return PritevioPlatform.GetAccountManager().GetAccountId();
		}

		static string Mail(string domain)
		{
			return Guid.NewGuid().ToString("N").Substring(0, 12) + domain;
		}

		// A forced newer version stops the start at the update alert; its button opens the store and quits.
		[Fact]
		public void AForcedNewerVersionStopsTheStartAtTheUpdateAlert()
		{
			string ver = "{\"res\":\"0\",\"latest_ver\":\"2.7.0\",\"cur_force_update\":\"y\",\"local_date\":\"2024-03-01 10:00:00\"}";
			using (new Server(StartUpTests.Cdn(p => p == "/sen/app/ver" ? ver : null)))
			{
				try
				{
					Start.Platform(true);
					Start.RunUntil(() => Start.Alert() != null);

					Assert.Equal(Label("alert_major_update"), Start.Alert().singleBodyTextLabel.text);
					Start.Click(Start.Alert().transform.Find("CenterButton").gameObject);
					Assert.True(EngineLoop.QuitRequested);
				}
				finally
				{
					OBBEVOServiceClient.forceUpdate = false;
				}
			}
		}

		// A guest that landed today joins as a member; the landing that follows loads its points and
		// permissions again at once.
		[Fact]
		public void AGuestThatJoinsKeepsItsPointsAndFreeEpisodeAtOnce()
		{
			RunningServer.Use();
			Stage.Build(true);
			QuickPopupManager quick = PritevioPlatform.GetQuickPopupManager();
			quick.MemberJoin = (GameObject)Object.Instantiate(Resources.Load("Prefabs/QuickPopup/MemberJoin"), quick.transform);
			quick.MemberJoin.SetActive(false);
			NewAccount(Mail("@guest.com"), "guestpw1234");
			SystemGlobal.firstMainLanding = false;
			PlayerPrefs.SetInt("FlowSessionCheck", DateTime.Now.Day);

			quick.MemberJoinShowPopup();
			Start.Type(quick.MemberJoin, "InputEmail", Mail("@mail.test"));
			Start.Type(quick.MemberJoin, "InputPassword", "secret12");
			Start.Click(quick.MemberJoin, "CheckTerms");
			Start.Click(quick.MemberJoin, "CheckPrivacy");
			Start.Click(quick.MemberJoin, "BtnStart");
			PermissionController permission = PritevioPlatform.PermissionManager.PermissionController;
			RunUntil(() => permission.IsFreePermission("e101_w1"));

			Assert.False(PritevioPlatform.GetAccountManager().IsGuestIdMember());
			Assert.Equal(10, PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint());
			Assert.True(permission.IsFreePermission("e101_w1"));
		}

		// Logging in to another account from the main scene's e-mail login loads that account: its profiles
		// and points, and its profile ids for the requests that follow.
		[Fact]
		public void ALoginToAnotherAccountShowsThatAccount()
		{
			RunningServer.Use();
			Stage.Build(true);
			string email = Mail("@mail.test");
			string member = NewAccount(email, "secret12");
			ApiResultData added = null, bought = null;
			ProfileManager profiles = PritevioPlatform.GetAccountManager().GetProfileManager();
			profiles.GetProfileController().ProfileAdd("Mia", "2019-05-02", "f", "0", r => added = r);
			RunUntil(() => added != null);
			PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode("e101_w2", "POINT", "none", r => bought = r);
			RunUntil(() => bought != null);
			PritevioPlatform.GetAccountManager().LogoutAccountOnlyData();
			NewAccount(Mail("@guest.com"), "guestpw1234");
			PointManager points = PritevioPlatform.GetAccountManager().GetPointManager();
			Stage.Land();
			RunUntil(() => points.GetMyPoint() == 10);

			PritevioPlatform.GetPageSelector().GotoPage("member_emailogin");
			EngineLoop.Run(1f);
			GameObject form = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("Popup0_Login_EmailLogin_Form").gameObject;
			Start.Type(form, "InputEmail", email);
			Start.Type(form, "InputPassword", "secret12");
			Start.Click(form, "BtnLogin");
			RunUntil(() => profiles.GetProfileCount() == 2 && points.GetMyPoint() == 1);

			Assert.Equal(member, PritevioPlatform.GetAccountManager().GetAccountId());
			ProfileData[] list = profiles.LoadProfileBundle();
			Assert.Equal(new[] { "guest", "Mia" }, Array.ConvertAll(list, p => p.name));
			Assert.Contains(profiles.GetCurrentSelectProfileId(), Array.ConvertAll(list, p => p.pf_id));
			Assert.Equal(1, points.GetMyPoint());
		}

		// A start 40 days after the last online one reads the cached permissions, which bring no server date, so
		// the offline session check asks for the network.
		[Fact]
		public void ACachedPermissionReplyDoesNotRenewTheOfflineSession()
		{
			string permissions = "{\"res\":\"0\",\"local_date\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":4,"
				+ "\"available_episodeCount\":0,\"begin_datetime\":\"\",\"end_datetime\":\"\",\"step\":[]}]}";
			using (new TestBackend((path, form) => permissions))
			{
				Start.Platform();
				Platform.Login();
				ApiResultData listed = null;
				PritevioPlatform.PermissionManager.PermissionController.RequestPermission(r => listed = r);
				Start.RunUntil(() => listed != null);
			}
			EngineLoop.Reset();
			EncryptedPlayerPrefs.SetString("LocalSessionServerDate", DateTime.Now.AddDays(-40).ToString("yyyy-MM-dd HH:mm:ss"));

			using (new TestBackend((path, form) => null))
			{
				Start.Platform();
				ApiResultData listed = null;
				PritevioPlatform.PermissionManager.PermissionController.RequestPermission(r => listed = r);
				Start.RunUntil(() => listed != null);
				PritevioPlatform.GetAppManager().GetLocalSessionController().CheckLocalSession();

				Assert.True(SystemGlobal.offlineMode);
				Assert.Equal(Label("alert_localsession_require_network"), Start.Alert().singleBodyTextLabel.text);
			}
		}

		// The option page's push switch stores the choice and says so in a toast.
		[Fact]
		public void ThePushSwitchStoresTheChoiceWithItsToast()
		{
			Stage.Build();
			Platform.Login();
			Stage.Land();
			PritevioPlatform.GetPageSelector().GotoPage("option_main");
			EngineLoop.Run(1f);
			OptionMenu option = Object.FindObjectOfType<OptionMenu>();

			Platform.Click(option.pushMessageSwitchButton.gameObject);
			EngineLoop.RunFrames(1);

			Assert.Equal(2, PlayerPrefs.GetInt("APP_PUSH_ALLOW"));
			ToastPopupComponent toast = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup0 ToastMessagePopup");
			Assert.True(toast.gameObject.activeInHierarchy);
			Assert.Equal(Label("Toast_push_no"), toast.labelMessage.text);
		}
	}
}
