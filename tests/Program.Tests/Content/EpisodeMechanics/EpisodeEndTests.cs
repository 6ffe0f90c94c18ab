using UnityEngine;
using Xunit;
using TestBackend = Program.Tests.Platform.TestBackend;
using Splash = Program.Tests.PlatformFlows.Managers.Platform;
using Requests = Program.Tests.PlatformFlows.Managers.Requests;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The end of an episode hands back to the platform (CutSceneManager.EndScene).</summary>
	[Collection("engine")]
	public class EpisodeEndTests : EngineTest
	{
		readonly Requests requests = new Requests();
		string available = "y"; // whether the permission reply opens e101_w2

		string Reply(string path, System.Collections.Generic.Dictionary<string, string> form)
		{
			if (path == "/sen/episode/permlistNew")
				return "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":\"4\",\"available_episodeCount\":\"1\","
					+ "\"step\":[{\"step_id\":\"e1s1\",\"total_episodeCount\":\"4\",\"available_episodeCount\":\"1\",\"episode\":["
					+ "{\"level_id\":\"1\",\"step_id\":\"e1s1\",\"episode_id\":\"e101_w1\",\"use\":\"y\",\"type\":\"free\",\"available\":\"y\"},"
					+ "{\"level_id\":\"1\",\"step_id\":\"e1s1\",\"episode_id\":\"e101_w2\",\"use\":\"y\",\"type\":\"point\",\"available\":\"" + available + "\"}]}]}]}";
			return "{\"res\":\"0\"}";
		}

		/// <summary>The platform with its tables, a logged-in child, the permission list, and the next-episode popup the
		/// QuickPopupManager holds (inactive, as in the splash scene); then the child plays e101_w1 for the given seconds.</summary>
		PopupNextPlay PlayFirstEpisode(float seconds)
		{
			Splash.Build();
			Splash.Tables();
			Splash.Login();
			GameObject view = new GameObject("PopupNextPlay");
			view.SetActive(false);
			view.transform.parent = PritevioPlatform.GetQuickPopupManager().transform;
			PopupNextPlay popup = view.AddComponent<PopupNextPlay>();
			popup.bgObj = Part(view, "bg");
			popup.texEpImg = Part(view, "epImg").AddComponent<UITexture>();
			popup.epTypeImg = Part(view, "epType").AddComponent<UISprite>();
			popup.epTypeText = Part(view, "epTypeText").AddComponent<UILabel>();
			popup.epTitle = Part(view, "epTitle").AddComponent<UILabel>();
			popup.pointButton = Part(view, "pointButton");
			popup.playButton = Part(view, "playButton");
			PritevioPlatform.GetQuickPopupManager().PopupNextPlay = view;

			ApiResultData permission = null;
			PritevioPlatform.PermissionManager.PermissionController.RequestPermission(r => permission = r);
			Splash.RunUntil(() => permission != null);

			PritevioPlatform.GetAppManager().SetEpId("e101_w1");
			PritevioPlatform.GetStopWatchTimer().StartIntervalUpdate();
			EngineLoop.Run(seconds);
			return popup;
		}

		static GameObject Part(GameObject view, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = view.transform;
			return go;
		}

		static void EndScene()
		{
			PritevioPlatform.GetContentResourceController().GetCutSceneManager().EndScene();
			EngineLoop.RunFrames(5);
		}

		[Fact]
		public void FinishingAnEpisodeSavesTheClearLogsThePlayTimeAndOffersTheNextEpisode()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				PopupNextPlay popup = PlayFirstEpisode(150.5f);

				EndScene();
				Splash.RunUntil(() => requests.Paths().Contains("/sen/action/log"));

				Assert.True(PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetLocalPlayHistoryData("e101_w1"));
				Assert.Contains("e101_w1", PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData().clearEpIdList);
				Assert.Equal(1, PlayerPrefs.GetInt("Lv1EpisodePlayOnce"));
				var log = requests.Last("/sen/action/log");
				Assert.Equal("ep_end", log["action_type"]);
				Assert.Equal("e101_w1", log["ep_id"]);
				Assert.Equal("2.5", log["p_time"]);
				Assert.True(popup.gameObject.activeSelf);
				Assert.True(popup.playButton.activeSelf);
				Assert.False(popup.pointButton.activeSelf);
				Assert.Equal("e101_w2 My Colors", popup.epTitle.text);
				Assert.NotEqual("Obbevo_Main_Scene", Application.loadedLevelName);
			}
		}

		[Fact]
		public void WithoutPermissionTheNextEpisodeIsOfferedOnlyForPointsTheChildHas()
		{
			available = "n";
			using (new TestBackend(requests.Recording(Reply)))
			{
				PopupNextPlay popup = PlayFirstEpisode(60f);
				int cost = PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost();
				PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(cost - 1);

				EndScene();

				Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
				Assert.False(popup.gameObject.activeSelf);

				PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(cost);
				EndScene();

				Assert.True(popup.gameObject.activeSelf);
				Assert.True(popup.pointButton.activeSelf);
				Assert.False(popup.playButton.activeSelf);
			}
		}
	}
}
