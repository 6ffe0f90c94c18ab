using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.StartUp
{
	/// <summary>Profile selection, point purchase of an episode, buy history, permissions.</summary>
	[Collection("engine")]
	public class ShopAndLicenceTests : EngineTest
	{
		const string Info = "{\"res\":\"0\",\"email\":\"kid@mail.test\",\"account_id\":\"acc7\",\"access_token\":\"tok7\",\"pf_list\":["
			+ "{\"pf_id\":\"p1\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\"},{\"pf_id\":\"p2\",\"name\":\"Leo\",\"birthday\":\"2020-01-09\"}]}";

		static void LoggedInWithTwoProfiles()
		{
			Start.Platform();
			PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");
			ApiResultData info = null;
			PritevioPlatform.GetAccountManager().GetProfileManager().ProfileDataSetup(r => info = r);
			Start.RunUntil(() => info != null);
		}

		[Fact]
		public void TheSelectedProfileIsKeptAndNamedInLaterRequests()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info : "{\"res\":\"0\"}"))
			{
				LoggedInWithTwoProfiles();
				int changes = 0;
				System.Action changed = () => changes++;
				Messenger.AddListener("OnProfileSelectedChange", changed);
				try
				{
					PritevioPlatform.GetAccountManager().GetProfileManager().SetSelectProfileIndex(1);
				}
				finally
				{
					Messenger.RemoveListener("OnProfileSelectedChange", changed);
				}
				ApiResultData done = null;
				PritevioPlatform.PermissionManager.PermissionController.RequestPermission(r => done = r);
				Start.RunUntil(() => done != null);

				Assert.Equal(1, changes);
				Assert.Equal(1, PlayerPrefs.GetInt("selectProfileIndex"));
				Assert.Equal("Leo", PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectedProfile().name);
				Assert.Equal("p2", server.Form("/sen/episode/permlistNew")["profile_id"]);
			}
		}

		[Fact]
		public void APointPurchaseNamesTheDayPassOfTheEpisodeAndTakesThePointsOfTheReply()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info
				: path == "/sen/buy/buyProduct" ? "{\"res\":\"0\",\"ACCOUNT_ID\":\"acc7\",\"MSG\":\"ACCOUNT_POINT:3\"}" : null))
			{
				LoggedInWithTwoProfiles();
				PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(10);

				ApiResultData result = null;
				PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode("e101_w2", "POINT", "none", r => result = r);
				Start.RunUntil(() => result != null);

				Dictionary<string, string> form = server.Form("/sen/buy/buyProduct");
				Assert.Equal("pass_1day_episode_e101_w2", form["product_id"]);
				Assert.Equal("POINT", form["pay_method"]);
				Assert.Equal("none", form["reciept"]);
				Assert.Equal("p1", form["profile_id"]);
				Assert.Equal(3, PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint());
			}
		}

		static string Product(string id, int period)
		{
			return "<product id=\"" + id + "\" type=\"0\" os=\"android\"><use>true</use><title>t</title><period>" + period + "</period><period_type>all</period_type>"
				+ "<using_unit>day</using_unit><level>1</level><level_id>1</level_id><episode_id>null</episode_id><pay_payment>CASH</pay_payment><pay_cash>1</pay_cash>"
				+ "<point>0</point><event_date><start>2015-01-01</start><end>2099-12-31</end></event_date></product>";
		}

		static string Bought(string id, string date)
		{
			return "{\"app_id\":\"1000000001\",\"product_id\":\"" + id + "\",\"pay_method\":\"CASH\",\"reg_date\":\"" + date + "\",\"goods_type\":\"pass\",\"period\":\"0\",\"period_type\":\"all\"}";
		}

		[Fact]
		public void OnlyALifetimePassOrAPassStillInItsPeriodCountsAsHeld()
		{
			string history = "{\"res\":\"0\",\"buy_list\":[" + Bought("pass_1month_all", "2020-01-01 10:00:00") + "]}";
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info : path == "/slp.get.buy.history" ? history : null))
			{
				LoggedInWithTwoProfiles();
				PritevioPlatform.GetTableData().GetProductDataController().Parsing("<root><products>" + Product("pass_1month_all", 31) + Product("pass_lifetime", 10000) + "</products></root>");
				BuyHistoryController buyHistory = PritevioPlatform.BuyManager.BuyHistoryController;
				ApiResultData result = null;
				buyHistory.RequestBuyHistory(r => result = r);
				Start.RunUntil(() => result != null);
				Assert.False(buyHistory.IsHaveProduct("pass_1month_all"));
				Assert.False(buyHistory.IsSuperUser());
				Assert.True(buyHistory.IsHaveOncePurchase());

				history = "{\"res\":\"0\",\"buy_list\":[" + Bought("pass_1month_all", System.DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss")) + "," + Bought("pass_lifetime", "2020-01-01 10:00:00") + "]}";
				result = null;
				buyHistory.RequestBuyHistory(r => result = r);
				Start.RunUntil(() => result != null);

				Assert.Equal("acc7", server.Form("/slp.get.buy.history")["account_id"]);
				Assert.True(buyHistory.IsHaveProduct("pass_1month_all"));
				Assert.True(buyHistory.IsSuperUser());
			}
		}

		[Fact]
		public void PermissionFlowAsksForTheSelectedProfilesPermissionsThenTheBuyHistory()
		{
			const string permissions = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":\"1\",\"available_episodeCount\":\"1\","
				+ "\"step\":[{\"step_id\":\"1\",\"total_episodeCount\":\"1\",\"available_episodeCount\":\"1\",\"episode\":["
				+ "{\"level_id\":\"1\",\"step_id\":\"1\",\"episode_id\":\"e101_w1\",\"use\":\"y\",\"type\":\"free\",\"available\":\"y\"}]}]}]}";
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info
				: path == "/sen/episode/permlistNew" ? permissions : path == "/slp.get.buy.history" ? "{\"res\":\"0\",\"buy_list\":[]}" : null))
			{
				LoggedInWithTwoProfiles();

				new PermissionFlow().FlowStart();
				Start.RunUntil(() => server.Paths.Contains("/slp.get.buy.history"));

				Assert.Equal(new[] { "/slp.user.account.get.info", "/sen/episode/permlistNew", "/slp.get.buy.history" }, server.Paths.GetRange(0, 3).ToArray());
				Assert.Equal("p1", server.Form("/sen/episode/permlistNew")["profile_id"]);
				Assert.Equal("tok7", server.Form("/sen/episode/permlistNew")["account_access_token"]);
				Assert.True(PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission("e101_w1"));
				Assert.Equal("2024-03-01 10:00:00", PritevioPlatform.GetAppManager().GetLocalSessionController().GetPlayerPrefsLastServertDate());
			}
		}
	}
}
