using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.MainScene
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;
	using Requests = Program.Tests.PlatformFlows.Managers.Requests;
	using TestBackend = Program.Tests.Platform.TestBackend;

	[Collection("engine")]
	public class ContentTests : MainSceneTest
	{
		const string LevelOnePass = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":4,\"available_episodeCount\":4,\"begin_datetime\":\"2024-01-01 00:00:00\",\"end_datetime\":\"2099-12-31 00:00:00\",\"step\":[]}]}";
		const string NoPass = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[]}";

		readonly Requests requests = new Requests();
		string permission = LevelOnePass;

		/// <summary>Each test starts with an empty bundle cache: deleting a step clears its download record, not the bundle
		/// a test before downloaded.</summary>
		public ContentTests()
		{
			string cache = System.IO.Path.Combine(Application.temporaryCachePath, "UnityCache");
			if (System.IO.Directory.Exists(cache))
				System.IO.Directory.Delete(cache, true);
		}

		string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/sen/episode/permlistNew": return permission;
				case "/Unit1s1_Android.unity3d": return "bundle e1s1";
			}
			return null;
		}

		static MainController Home()
		{
			Stage.Build();
			Platform.Login();
			ApiResultData listed = null;
			PritevioPlatform.PermissionManager.PermissionController.RequestPermission(r => listed = r);
			Platform.RunUntil(() => listed != null);
			MainController main = Stage.Land();
			PritevioPlatform.GetAppManager().PlatformMainSceneLandingEnd();
			EngineLoop.RunFrames(2);
			return main;
		}

		static GameObject At(MainController main, string path)
		{
			return main.transform.Find(path).gameObject;
		}

		static void OpenFirstStepOfLevelOne(MainController main)
		{
			Platform.Click(At(main, "TapController/TapLevel1"));
			EngineLoop.Run(0.5f);
			Platform.Click(At(main, "LevelViewController/LevelView1/ScrollView/Wrap/Step0"));
			EngineLoop.Run(0.5f);
		}

		// A permitted episode that is not downloaded yet opens the download scene, which fetches the step's
		// bundle from the content address and records the step as downloaded and as one of "my episodes".
		[Fact]
		public void PermittedEpisodeIsDownloadedAndRecorded()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				MainController main = Home();
				OpenFirstStepOfLevelOne(main);

				Platform.Click(At(main, "LevelViewController/EpisodeViewController/Episode0"));
				EngineLoop.RunFrames(2);
				Assert.Equal("OBBEVO_DownLoadScene", Application.loadedLevelName);

				ContentResourceController content = PritevioPlatform.GetContentResourceController();
				content.EpisodeDownLoad(content.GetDownLoadStepId(), content.GetDownLoadEpisodeId());
				Platform.RunUntil(() => PlayerPrefs.GetInt("DownloadAssetBundlee1s1") == 1 && PlayerPrefs.HasKey("DownloadStepIdList"));

				Assert.Contains("/Unit1s1_Android.unity3d", requests.Paths());
				Assert.Equal("e1s1", PlayerPrefs.GetString("DownloadStepIdList"));
				Assert.True(content.GetDownLoadDataPlayerPrefs("e1s1"));
			}
		}

		// The user log counts each episode download and each play of an episode already downloaded (a
		// downloaded step plays without the download scene).
		[Fact]
		public void UserLogCountsDownloadsAndPlays()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				MainController main = Home();
				ContentResourceController content = PritevioPlatform.GetContentResourceController();
				content.EpisodeDownLoad("e1s1", "e101_w1");
				Platform.RunUntil(() => PlayerPrefs.GetInt("DownloadAssetBundlee1s1") == 1 && PlayerPrefs.HasKey("DownloadStepIdList"));
				Assert.Equal(1, PlayerPrefs.GetInt("userlog.episode_download"));
				Platform.RunUntil(() => Application.loadedLevelName == "episode_e101_w1");
				Assert.Equal("episode_e101_w1", Application.loadedLevelName); // the download goes on to the episode

				Stage.Land();
				main = (MainController)Object.FindObjectOfType(typeof(MainController));
				OpenFirstStepOfLevelOne(main);
				Platform.Click(At(main, "LevelViewController/EpisodeViewController/Episode0"));
				EngineLoop.RunFrames(2);

				Assert.Equal(1, PlayerPrefs.GetInt("userlog.episode_play"));
				Assert.Equal(1, PlayerPrefs.GetInt("userlog.episode_download"));
				Assert.NotEqual("OBBEVO_DownLoadScene", Application.loadedLevelName);
			}
		}

		// Licence check (play permission): without a pass and without enough points the episode neither downloads nor
		// plays; the lead-to-payment popup opens instead.
		[Fact]
		public void EpisodeWithoutPermissionOrPointsLeadsToPayment()
		{
			permission = NoPass;
			using (new TestBackend(requests.Recording(Reply)))
			{
				MainController main = Home();
				OpenFirstStepOfLevelOne(main);

				Platform.Click(At(main, "LevelViewController/EpisodeViewController/Episode1"));
				EngineLoop.RunFrames(2);

				Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
				Assert.True(PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_LeadPayment").gameObject.activeInHierarchy);
				Assert.DoesNotContain("/Unit1s1_Android.unity3d", requests.Paths());
			}
		}

		// A long press on the edit button of "my episodes" turns on delete mode; a tap on a downloaded step then
		// deletes it: its download record is cleared and it leaves the list.
		[Fact]
		public void DeleteModeRemovesADownloadedStep()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				WWW cached = WWW.LoadFromCacheOrDownload(OBBEVOServiceClient.contentBundleUrl + "/Unit1s1_Android.unity3d", 0);
				Platform.RunUntil(() => cached.isDone);
				PlayerPrefs.SetInt("DownloadAssetBundlee1s1", 1);
				PlayerPrefs.SetString("DownloadStepIdList", "e1s1");
				MainController main = Home();
				Platform.Click(At(main, "TapController/TapMyEpisode"));
				EngineLoop.Run(0.5f);
				StepView step = At(main, "LevelViewController/LevelView5/ScrollView/Wrap/Step0").GetComponent<StepView>();
				Assert.Equal("e1s1", step.step_ID);

				GameObject edit = At(main, "LevelViewController/LevelView5/ButtonEdit");
				UICamera.Notify(edit, "OnPress", true);
				EngineLoop.Run(1f);
				UICamera.Notify(edit, "OnPress", false);
				Assert.True(step.isEdit);

				Platform.Click(step.gameObject);
				EngineLoop.Run(0.5f);
				Assert.Equal(0, PlayerPrefs.GetInt("DownloadAssetBundlee1s1"));
				Assert.False(PritevioPlatform.GetContentResourceController().GetDownLoadDataPlayerPrefs("e1s1"));
				Assert.Empty(PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellDataListIndex(5));
			}
		}
	}
}
