using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.Managers
{
	[Collection("engine")]
	public class LearningDataTests : EngineTest
	{
		readonly Requests requests = new Requests();

		static string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/skw/report/english/episodeClearList":
					return "{\"res\":\"0\",\"episodeClearList\":[{\"episodeID\":\"E0101\",\"endDateTime\":\"2024-03-01 10:00:00\"}]}";
				case "/skw/report/english/usagestatistics/range":
					return "{\"res\":\"0\",\"myTotal_episodeRunningTimeAvg\":\"5\",\"total_episodeRunningTimeAvg\":\"4\",\"myTotal_episodePlayCount\":\"3\",\"total_episodePlayCount\":\"2\",\"myPlayRecord\":[]}";
				case "/skw/report/english/episode/play/rank":
					return "{\"res\":\"0\",\"myPlayRankEpisode\":[{\"episode_id\":\"E0102\"}],\"myPlayRankSong\":[]}";
				case "/sen/episode/episodePlayHistory":
					return form["pf_id"] != "p1" ? "{\"res\":\"0\",\"play_history\":[]}"
						: "{\"res\":\"0\",\"play_history\":[{\"level_id\":\"1\",\"episode_id\":\"E0101\",\"play_count\":\"2\"},{\"level_id\":\"1\",\"episode_id\":\"E0102\",\"play_count\":\"0\"}]}";
			}
			return "{\"res\":\"0\"}";
		}

		static void Profiles(params string[] ids)
		{
			foreach (string id in ids)
				PritevioPlatform.GetAccountManager().GetProfileManager().AddProfileData(new ProfileData { pf_id = id, name = "kid " + id, birthday = "2019-05-02" });
		}

		// The report flow asks, for each profile, for its clear list, its last two weeks' statistics and its
		// ranking since the service start, and keeps the replies for the report pages.
		[Fact]
		public void ReportFlowFetchesClearsStatisticsAndRankPerProfile()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Login();
				Profiles("p1");
				DateTime today = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetShortDateTimeNow();
				DateTime start = today.AddDays(-14);

				new GameObject("Flow").AddComponent<ReportFlow>().FlowStart();
				Platform.RunUntil(() => requests.Paths().Contains("/skw/report/english/episode/play/rank"));
				EngineLoop.RunFrames(3);

				Dictionary<string, string> range = requests.Last("/skw/report/english/usagestatistics/range");
				Assert.Equal("p1", range["pf_id"]);
				Assert.Equal(start.Year + "-" + start.Month + "-" + start.Day, range["start_date"]);
				Assert.Equal(today.Year + "-" + today.Month + "-" + today.Day, range["end_date"]);
				Assert.Equal("2011-06-01", requests.Last("/skw/report/english/episode/play/rank")["start_date"]);
				ReportManager report = PritevioPlatform.GetReportManager();
				Assert.Equal("E0101", report.GetEpisodeClearDataBundle()[0].episodeId);
				Assert.Equal(new[] { "E0102" }, report.GetStatisticsRankData().playRankEpisodeData.faverEpisodeList.ToArray());
			}
		}

		// On the first landing the play history of every profile is fetched; an episode played at least once
		// counts as learned for the selected profile.
		[Fact]
		public void PlayHistoryFlowMarksPlayedEpisodesAsLearned()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Login();
				Profiles("p1", "p2");
				SystemGlobal.firstMainLanding = true;

				new EpisodePlayFlow().FlowStart();
				Platform.RunUntil(() => PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetLearningProgress("E0101"));

				Assert.Equal(new[] { "p1", "p2" }, requests.List.FindAll(r => r.Key == "/sen/episode/episodePlayHistory").ConvertAll(r => r.Value["pf_id"]).ToArray());
				PlayHistoryManager history = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager();
				Assert.True(history.GetLearningProgress("E0101"));
				Assert.False(history.GetLearningProgress("E0102"));
				Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("FlowSessionCheck"));
			}
		}

		// An episode start is logged to sen/action/log with the episode and profile; without network nothing is sent.
		[Fact]
		public void EpisodeStartIsLoggedOnlineAndSkippedOffline()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Login();
				Profiles("p1");
				PritevioPlatform.GetAppManager().SetEpId("E0101");
				ActionLogController log = PritevioPlatform.GetAppManager().GetActionLogController();

				log.ActionLogEpisodeStart();
				Platform.RunUntil(() => requests.Paths().Count > 0);
				Dictionary<string, string> sent = requests.Last("/sen/action/log");
				Assert.Equal("ep_start", sent["action_type"]);
				Assert.Equal("E0101", sent["ep_id"]);
				Assert.Equal("0", sent["p_time"]);
				Assert.Equal("p1", sent["pf_id"]);

				Environment.SetEnvironmentVariable("UNITY_REACHABILITY", "NotReachable");
				try { log.ActionLogEpisodeStart(); }
				finally { Environment.SetEnvironmentVariable("UNITY_REACHABILITY", null); }
				EngineLoop.RunFrames(5);
				Assert.Single(requests.Paths());
			}
		}

		// An episode played offline is written to the profile's encrypted history file; the next online landing
		// uploads it to sen/action/episodeBulkStore and deletes the file.
		[Fact]
		public void OfflinePlayIsRecordedThenUploadedAndTheFileDeleted()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Login();
				Profiles("p1");
				PritevioPlatform.GetAppManager().SetEpId("E0101");
				string file = Application.persistentDataPath + "/acc7_p1_PlayHistory.txt";
				File.Delete(file);

				PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetPlayHistoryOffLineModeManager().AddHistory();
				Assert.True(File.Exists(file));
				Assert.DoesNotContain("E0101", File.ReadAllText(file));

				new PlayHistoryOfflineFlow().FlowStart();
				Platform.RunUntil(() => requests.Paths().Contains("/sen/action/episodeBulkStore"));
				EngineLoop.RunFrames(3);

				Dictionary<string, string> sent = requests.Last("/sen/action/episodeBulkStore");
				Assert.Equal("p1", sent["pf_id"]);
				SimpleJSON.JSONNode record = SimpleJSON.JSONNode.Parse(sent["episode_record"]);
				Assert.Equal("E0101", record["playHistory"][0]["EPISODE_ID"].Value);
				Assert.False(File.Exists(file));
			}
		}

		// Each profile's offline play goes to its own file: the second profile's upload holds only its own episode.
		[Fact]
		public void OfflinePlayOfTheSecondProfileLeavesTheFirstProfilesRecordsOut()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Login();
				Profiles("p1", "p2");
				File.Delete(Application.persistentDataPath + "/acc7_p1_PlayHistory.txt");
				File.Delete(Application.persistentDataPath + "/acc7_p2_PlayHistory.txt");
				ProfileManager profiles = PritevioPlatform.GetAccountManager().GetProfileManager();
				PritevioPlatform.GetAppManager().SetEpId("E0101");
				profiles.GetPlayHistoryManager().GetPlayHistoryOffLineModeManager().AddHistory();
				profiles.SetSelectProfileIndex(1);
				PritevioPlatform.GetAppManager().SetEpId("E0102");
				profiles.GetPlayHistoryManager().GetPlayHistoryOffLineModeManager().AddHistory();
				profiles.SetSelectProfileIndex(0);

				new PlayHistoryOfflineFlow().FlowStart();
				Platform.RunUntil(() => requests.Paths().FindAll(p => p == "/sen/action/episodeBulkStore").Count == 2);

				Dictionary<string, string> sent = requests.List.FindLast(r => r.Key == "/sen/action/episodeBulkStore" && r.Value["pf_id"] == "p2").Value;
				SimpleJSON.JSONNode record = SimpleJSON.JSONNode.Parse(sent["episode_record"]);
				Assert.Equal(1, record["playHistory"].Count);
				Assert.Equal("E0102", record["playHistory"][0]["EPISODE_ID"].Value);
			}
		}
	}
}
