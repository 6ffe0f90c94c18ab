using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.MainScene
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;
	using Requests = Program.Tests.PlatformFlows.Managers.Requests;
	using TestBackend = Program.Tests.Platform.TestBackend;

	[Collection("engine")]
	public class EpisodeEndTests : MainSceneTest
	{
		const string SecondEpisodeOpen = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":4,\"available_episodeCount\":1,\"begin_datetime\":\"2024-01-01 00:00:00\",\"end_datetime\":\"2099-12-31 00:00:00\",\"step\":[{\"step_id\":\"e1s1\",\"total_episodeCount\":4,\"available_episodeCount\":1,\"begin_datetime\":\"2024-01-01 00:00:00\",\"end_datetime\":\"2099-12-31 00:00:00\",\"episode\":[{\"level_id\":\"1\",\"step_id\":\"e1s1\",\"episode_id\":\"e101_w2\",\"use\":\"y\",\"type\":\"free\",\"begin_datetime\":\"2024-01-01 00:00:00\",\"end_datetime\":\"2099-12-31 00:00:00\",\"available\":\"y\"}]}]}]}";
		const string NoPass = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[]}";

		readonly Requests requests = new Requests();
		string permission = SecondEpisodeOpen;

		string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/sen/episode/permlistNew": return permission;
				case "/sen/action/log": return "{\"res\":\"0\"}";
			}
			return null;
		}

		/// <summary>The platform with the permissions loaded, while episode e101_w1 plays (as EpisodeSceneOpen leaves it).</summary>
		static CutSceneManager Playing()
		{
			Stage.Build();
			Platform.Login();
			ApiResultData listed = null;
			PritevioPlatform.PermissionManager.PermissionController.RequestPermission(r => listed = r);
			Platform.RunUntil(() => listed != null);
			PritevioPlatform.GetAppManager().SetEpId("e101_w1");
			Application.LoadLevel("episode_e101_w1");
			EngineLoop.RunFrames(1);
			return PritevioPlatform.GetContentResourceController().GetComponent<CutSceneManager>();
		}

		// At the end of an episode the end is logged to the server and, the next episode of the step being
		// permitted, the "next episode" popup offers it to play.
		[Fact]
		public void EndedEpisodeIsLoggedAndThePermittedNextOneIsOffered()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				CutSceneManager cut = Playing();

				cut.EndScene();
				Platform.RunUntil(() => requests.Paths().Contains("/sen/action/log"));

				Dictionary<string, string> log = requests.Last("/sen/action/log");
				Assert.Equal("ep_end", log["action_type"]);
				Assert.Equal("e101_w1", log["ep_id"]);
				PopupNextPlay next = PritevioPlatform.GetQuickPopupManager().PopupNextPlay.GetComponent<PopupNextPlay>();
				Assert.True(next.gameObject.activeInHierarchy);
				Assert.True(next.playButton.activeSelf);
				Assert.False(next.pointButton.activeSelf);
				Assert.Equal("e101_w2 My Colors", next.epTitle.text);
			}
		}

		// Licence check: a next episode without permission, with too few points to buy it, is not offered; the app
		// returns to the main scene.
		[Fact]
		public void NextEpisodeWithoutPermissionOrPointsReturnsToTheMainScene()
		{
			permission = NoPass;
			using (new TestBackend(requests.Recording(Reply)))
			{
				CutSceneManager cut = Playing();

				cut.EndScene();
				EngineLoop.RunFrames(2);

				Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
				Assert.False(PritevioPlatform.GetQuickPopupManager().PopupNextPlay.activeSelf);
			}
		}
	}
}
