using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.StartUp
{
	/// <summary>Bootstrap and transport, the splash start flow and its checks, tables, optional XML, login check, account info.</summary>
	[Collection("engine")]
	public class StartUpTests : EngineTest
	{
		const string ServiceXml = "<data><patch_url><android>http://patch.content.example/p</android></patch_url><resources_list><android>"
			+ "<resource><id>text_asset</id><filename>text_patch_res</filename><ver>{0}</ver></resource></android></resources_list>"
			+ "<default_lang>en</default_lang><special_product><single_product point=\"7\"/></special_product>"
			+ "<isvisible_contents><coupon_service><coupon><os>android</os><coupon_enable>true</coupon_enable></coupon></coupon_service></isvisible_contents></data>";

		const string ProductXml = "<root><products><product id=\"pass_1day_episode\" type=\"1\" os=\"android\"><use>true</use><title>Day</title>"
			+ "<period>1</period><period_type>episode</period_type><using_unit>day</using_unit><level>null</level><level_id>null</level_id><episode_id>null</episode_id>"
			+ "<pay_payment>POINT</pay_payment><pay_cash>0</pay_cash><point>9</point><event_date><start>2015-01-01</start><end>2099-12-31</end></event_date></product></products></root>";

		/// <summary>What the CDN and backend answer to a plain start (null: HTTP 503).</summary>
		internal static Func<string, Dictionary<string, string>, string> Cdn(Func<string, string> overrides = null)
		{
			return (path, form) =>
			{
				string over = overrides == null ? null : overrides(path);
				if (over != null)
					return over == "503" ? null : over;
				switch (path)
				{
					case "/obbevo/data/obbevo_service_status.xml": return "<data><service_status enable=\"true\"/></data>";
					case "/sen/app/ver": return "{\"res\":\"0\",\"latest_ver\":\"2.6.3\",\"local_date\":\"2024-03-01 10:00:00\"}";
					case "/obbevo/data/obbevo_service.xml": return string.Format(ServiceXml, 30);
					case "/obbevo/data/obbevo_font.xml": return "<root/>";
					case "/obbevo/data/product_obbevo.xml": return ProductXml;
					case "/obbevo/data/ralnerel_event_popup.xml": return "<data><ralnerel_event_popup/></data>";
					case "/obbevo/data/obbevo_eventlist.xml": return "<data><event_list/></data>";
					case "/PLATFORM/data/couponString/coupon_string_obbevo_en.xml": return "<data><string><id>C_available</id><content>Available</content></string></data>";
					case "/slp.user.account.get.info":
						return "{\"res\":\"0\",\"email\":\"kid@mail.test\",\"account_id\":\"" + form["account_id"] + "\",\"access_token\":\"" + form["access_token"]
							+ "\",\"pf_list\":[{\"pf_id\":\"p1\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\"}]}";
				}
				return null;
			};
		}

		static bool Shown(string quickPopup)
		{
			GameObject go = GameObject.Find(quickPopup);
			return go != null && go.activeInHierarchy;
		}

		[Fact]
		public void AwakeWiresTheManagersAndPostRequestSendsTheCommonFormFields()
		{
			using (Server server = new Server((path, form) => "{\"res\":\"0\"}"))
			{
				Start.Platform();
				Assert.NotNull(GameObject.Find("Mgr_Episode"));
				Assert.NotNull(PritevioPlatform.GetStopWatchTimer());

				ApiResultData first = null, second = null;
				PritevioPlatform.PostRequest(new ApiRequestPointInfo(r => first = r));
				PritevioPlatform.PostRequest(new ApiRequestVersionCheck(r => second = r));
				Start.RunUntil(() => second != null);

				Assert.True(first.Success());
				Assert.Equal(new[] { "/slp.user.get.my.point", "/sen/app/ver" }, server.Paths.ToArray());
				Dictionary<string, string> form = server.Form("/sen/app/ver");
				Assert.Equal("1000000001", form["app_id"]);
				Assert.Equal("android", form["os"]);
				Assert.Equal("2.6.3", form["c_ver"]);
				Assert.Equal("us", form["country"]);
				Assert.Equal("en", form["language"]);
			}
		}

		[Fact]
		public void SplashRunsTheStartChecksInOrderAndALoginRecordLandsInTheMainScene()
		{
			using (Server server = new Server(Cdn()))
			{
				Start.Platform(true);
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");

				Start.RunUntil(() => Application.loadedLevelName == "Obbevo_Main_Scene");

				Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
				Assert.Equal(new[] { "/obbevo/data/obbevo_service_status.xml", "/sen/app/ver", "/obbevo/data/obbevo_service.xml",
					"/obbevo/data/obbevo_font.xml", "/obbevo/data/product_obbevo.xml", "/obbevo/data/ralnerel_event_popup.xml",
					"/obbevo/data/obbevo_eventlist.xml", "/PLATFORM/data/couponString/coupon_string_obbevo_en.xml", "/slp.user.account.get.info" },
					server.Paths.ToArray());
			}
		}

		[Fact]
		public void ServiceUnderMaintenanceShowsTheMessageStopsTheStartAndQuitsOnOk()
		{
			string status = "<data><service_status enable=\"false\"><msg><en>Back at noon.</en></msg></service_status></data>";
			using (Server server = new Server(Cdn(p => p == "/obbevo/data/obbevo_service_status.xml" ? status : null)))
			{
				Start.Platform(true);
				Start.RunUntil(() => Start.Alert() != null);
				EngineLoop.RunFrames(30);

				AlertPopup alert = Start.Alert();
				Assert.Equal("Back at noon.", alert.singleBodyTextLabel.text);
				Assert.Equal(new[] { "/obbevo/data/obbevo_service_status.xml" }, server.Paths.ToArray());

				Start.Click(alert.transform.Find("CenterButton").gameObject);
				Assert.True(EngineLoop.QuitRequested);
			}
		}

		[Fact]
		public void VersionCheckStoresTheServerDateAndGoesOnToTheServiceXml()
		{
			using (Server server = new Server(Cdn()))
			{
				Start.Platform(true);
				Start.RunUntil(() => server.Paths.Contains("/obbevo/data/obbevo_service.xml"));

				Assert.Equal("2.6.3", server.Form("/sen/app/ver")["c_ver"]);
				Assert.Equal("2024-03-01 10:00:00", PritevioPlatform.GetAppManager().GetLocalSessionController().GetPlayerPrefsLastServertDate());
			}
		}

		[Fact]
		public void ServiceXmlIsParsedAndCachedAndWithoutItTheFirstStartIsBlocked()
		{
			using (Server server = new Server(Cdn()))
			{
				Start.Platform(true);
				Start.RunUntil(() => server.Paths.Contains("/obbevo/data/obbevo_font.xml"));

				Assert.Equal("http://patch.content.example/p", OBBEVOServiceClient.Patch.url);
				Assert.Equal(7, OBBEVOServiceClient.GetSingleEpisodePointCost());
				Assert.True(OBBEVOServiceClient.GetIsCouponEnable());
				Assert.NotNull(GameObject.Find("SplashSkin_default(Clone)"));
				Assert.Contains("coupon_enable", Ralnerel.Util.LocalMemory.Load<string>("obbevo_service_xmldata"));
			}

			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			using (Server server = new Server(Cdn(p => p == "/obbevo/data/obbevo_service.xml" ? "503" : null)))
			{
				Start.Platform(true);
				Start.RunUntil(() => Start.Alert() != null);

				Assert.Equal("alert_network_firstconnect", Start.Alert().singleBodyTextLabel.text);
				EngineLoop.RunFrames(30);
				Assert.DoesNotContain("/obbevo/data/obbevo_font.xml", server.Paths);
			}
		}

		[Fact]
		public void TheEmbeddedTextBundleFeedsTheStringsAfterTheFontListIsRead()
		{
			using (Server server = new Server(Cdn()))
			{
				Start.Platform(true);
				Assert.Equal("Btn_Confirm", PritevioPlatform.GetLocalizeManager().ReturnId("Btn_Confirm"));

				Start.RunUntil(() => server.Paths.Contains("/obbevo/data/product_obbevo.xml"));

				Assert.NotNull(Pritevio.Obbevo.Resource.GetTextAsset("string_obbevo_en"));
				Assert.Equal("OK", PritevioPlatform.GetLocalizeManager().ReturnId("Btn_Confirm"));
				Assert.Equal("30", Ralnerel.Util.LocalMemory.Load<ResourceProperty[]>("resource_list")[0].ver);
				Assert.True(server.Paths.IndexOf("/obbevo/data/obbevo_font.xml") < server.Paths.IndexOf("/obbevo/data/product_obbevo.xml"));
			}
		}

		[Fact]
		public void TablesTakeTheOnlineProductListElseTheBuiltInOneAndAnnounceThatTheyAreReady()
		{
			int prepared = 0;
			Action count = () => prepared++;
			Messenger.AddListener("OnTableDataPrepared", count);
			try
			{
				using (Server server = new Server(Cdn()))
				{
					Start.Platform(true);
					Start.RunUntil(() => prepared == 1);
					Assert.Equal(9, PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost());
					Assert.True(PritevioPlatform.GetTableData().GetApiOptionDataController().ApiOptionDataTable.ContainsKey("/sen/quest/questRequestList"));
				}
				using (Server server = new Server((path, form) => null))
				{
					PritevioPlatform.GetTableData().Parsing();
					Start.RunUntil(() => prepared == 2);
					Assert.Equal(10, PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost());
				}
			}
			finally
			{
				Messenger.RemoveListener("OnTableDataPrepared", count);
			}
		}

		[Fact]
		public void OptionalXmlFallsBackToEnglishCouponStringsThenAsksForTheTermsWithoutALogin()
		{
			using (Server server = new Server(Cdn()))
			{
				PlayerPrefs.SetString("RalnerelServiceLanguage", "kr");
				Start.Platform();
				PlayerPrefs.SetString("RalnerelServiceLanguage", "kr");

				PritevioPlatform.GetFlowController().NextFlow(FlowName.defaultName);
				Start.RunUntil(() => Shown("UsageAgreement(Clone)"));

				Assert.Equal(new[] { "/obbevo/data/ralnerel_event_popup.xml", "/obbevo/data/obbevo_eventlist.xml",
					"/PLATFORM/data/couponString/coupon_string_obbevo_kr.xml", "/PLATFORM/data/couponString/coupon_string_obbevo_en.xml" },
					server.Paths.ToArray());
				Assert.Equal("Available", PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_available"));
				Assert.True(Shown("UsageAgreement(Clone)"));
			}
		}

		static void RecentAccount(string id, string password)
		{
			EncryptedPlayerPrefs.SetString("RalnerelRecentlyUsedAccountId", id);
			EncryptedPlayerPrefs.SetString("RalnerelRecentlyUsedAccountPassword", password);
		}

		[Fact]
		public void TheRecentAccountLogsInAgainAndAFailedLoginForgetsItAndAsksForTheTerms()
		{
			bool loginFails = false;
			using (Server server = new Server(Cdn(p => p == "/slp.user.account.chk.signup.path" ? "{\"res\":\"0\",\"signup_path\":\"slp\"}"
				: p == "/slp.user.account.login" ? (loginFails ? "{\"res\":\"-200010\"}" : "{\"res\":\"0\",\"account_id\":\"acc9\",\"access_token\":\"tok9\",\"email\":\"mom@mail.test\"}")
				: null)))
			{
				Start.Platform();
				RecentAccount("mom@mail.test", "secret1");

				new LoginCheckFlow().FlowStart();
				Start.RunUntil(() => server.Paths.Contains("/slp.user.account.get.info"));

				Assert.Equal("mom@mail.test", server.Form("/slp.user.account.chk.signup.path")["email"]);
				Assert.Equal("secret1", server.Form("/slp.user.account.login")["password"]);
				Assert.Equal("slp", server.Form("/slp.user.account.login")["signup_path"]);
				Assert.Equal("acc9", server.Form("/slp.user.account.get.info")["account_id"]);

				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				loginFails = true;
				Start.Platform();
				RecentAccount("mom@mail.test", "secret1");

				new LoginCheckFlow().FlowStart();
				Start.RunUntil(() => Shown("UsageAgreement(Clone)"));

				Assert.True(Shown("UsageAgreement(Clone)"));
				Assert.Equal("", Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().GetRecentlyUsedAccount().id);
				Assert.False(PritevioPlatform.GetAccountManager().IsCheckLoginRecord());
			}
		}

		[Fact]
		public void AnExpiredTokenIsRenewedByLoggingInAgainAndTheMainSceneLoads()
		{
			int infoCalls = 0;
			Func<string, Dictionary<string, string>, string> normal = Cdn();
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" && infoCalls++ == 0 ? "{\"res\":\"-200100\"}"
				: path == "/slp.user.account.chk.signup.path" ? "{\"res\":\"0\",\"signup_path\":\"slp\"}"
				: path == "/slp.user.account.login" ? "{\"res\":\"0\",\"account_id\":\"acc7\",\"access_token\":\"fresh\",\"email\":\"kid@mail.test\"}"
				: normal(path, form)))
			{
				Start.Platform();
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw7", "slp", "acc7", "stale");

				new AccountInfoFlow().FlowStart();
				Start.RunUntil(() => Application.loadedLevelName == "Obbevo_Main_Scene");

				Assert.Equal(new[] { "/slp.user.account.get.info", "/slp.user.account.chk.signup.path", "/slp.user.account.login", "/slp.user.account.get.info" },
					server.Paths.ToArray());
				Assert.Equal("pw7", server.Form("/slp.user.account.login")["password"]);
				Assert.Equal("fresh", server.Form("/slp.user.account.get.info")["access_token"]);
				Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
				Assert.Equal("Mia", PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectedProfile().name);
			}
		}
	}
}
