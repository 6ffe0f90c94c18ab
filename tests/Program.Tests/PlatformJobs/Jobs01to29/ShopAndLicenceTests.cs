using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformJobs.Jobs01to29
{
	/// <summary>Jobs 23, 27-29: profile selection, point purchase of an episode, buy history, permissions.</summary>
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
		public void Job23_TheSelectedProfileIsKeptAndNamedInLaterRequests()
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
		public void Job27_APointPurchaseNamesTheDayPassOfTheEpisodeAndTakesThePointsOfTheReply()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info
				: path == "/sen/buy/buyProduct" ? "{\"res\":\"0\",\"ACCOUNT_ID\":\"acc7\",\"MSG\":\"ACCOUNT_POINT:3\"}" : null))
			{
				LoggedInWithTwoProfiles();
				PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(10);

				ApiResultData result = null;
				PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode("e102", "POINT", "none", r => result = r);
				Start.RunUntil(() => result != null);

				Dictionary<string, string> form = server.Form("/sen/buy/buyProduct");
				Assert.Equal("pass_1day_episode_e102", form["product_id"]);
				Assert.Equal("POINT", form["pay_method"]);
				Assert.Equal("none", form["reciept"]);
				Assert.Equal("p1", form["profile_id"]);
				Assert.Equal(3, PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint());
			}
		}

		[Fact]
		public void Job28_ALifetimePassInTheBuyHistoryMakesASuperUserAndAnEmptyHistoryDoesNot()
		{
			string history = "{\"res\":\"0\",\"buy_list\":[]}";
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info : path == "/slp.get.buy.history" ? history : null))
			{
				LoggedInWithTwoProfiles();
				ApiResultData result = null;
				PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory(r => result = r);
				Start.RunUntil(() => result != null);
				Assert.False(PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser());

				history = "{\"res\":\"0\",\"buy_list\":[{\"app_id\":\"1000000001\",\"product_id\":\"pass_lifetime\",\"pay_method\":\"CASH\",\"reg_date\":\"2024-01-01 10:00:00\","
					+ "\"goods_type\":\"pass\",\"period\":\"10000\",\"period_type\":\"all\",\"using_unit\":\"day\"}]}";
				result = null;
				PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory(r => result = r);
				Start.RunUntil(() => result != null);

				Assert.Equal("acc7", server.Form("/slp.get.buy.history")["account_id"]);
				Assert.True(PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser());
				Assert.True(PritevioPlatform.BuyManager.BuyHistoryController.IsHaveProduct("pass_lifetime"));
			}
		}

		[Fact]
		public void Job29_PermissionFlowAsksForTheSelectedProfilesPermissionsThenTheBuyHistory()
		{
			const string permissions = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":\"1\",\"available_episodeCount\":\"1\","
				+ "\"step\":[{\"step_id\":\"1\",\"total_episodeCount\":\"1\",\"available_episodeCount\":\"1\",\"episode\":["
				+ "{\"level_id\":\"1\",\"step_id\":\"1\",\"episode_id\":\"e101\",\"use\":\"y\",\"type\":\"free\",\"available\":\"y\"}]}]}]}";
			using (Server server = new Server((path, form) => path == "/slp.user.account.get.info" ? Info
				: path == "/sen/episode/permlistNew" ? permissions : path == "/slp.get.buy.history" ? "{\"res\":\"0\",\"buy_list\":[]}" : null))
			{
				LoggedInWithTwoProfiles();

				new PermissionFlow().FlowStart();
				Start.RunUntil(() => server.Paths.Contains("/slp.get.buy.history"));

				Assert.Equal(new[] { "/slp.user.account.get.info", "/sen/episode/permlistNew", "/slp.get.buy.history" }, server.Paths.GetRange(0, 3).ToArray());
				Assert.Equal("p1", server.Form("/sen/episode/permlistNew")["profile_id"]);
				Assert.Equal("tok7", server.Form("/sen/episode/permlistNew")["account_access_token"]);
				Assert.True(PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission("e101"));
				Assert.Equal("2024-03-01 10:00:00", PritevioPlatform.GetAppManager().GetLocalSessionController().GetPlayerPrefsLastServertDate());
			}
		}
	}
}
