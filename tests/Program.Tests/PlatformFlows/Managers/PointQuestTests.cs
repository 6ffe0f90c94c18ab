using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.Managers
{
	[Collection("engine")]
	public class PointQuestTests : EngineTest
	{
		readonly Requests requests = new Requests();

		static string QuestList()
		{
			string list = "{\"questID\":\"m_join\",\"available\":\"able\"},{\"questID\":\"m_profile_1st\",\"available\":\"able\"}";
			for (int i = 1; i <= 7; i++)
				list += ",{\"questID\":\"m_checkin_" + i + "\",\"available\":\"" + (i <= 2 ? "disable" : "able") + "\"}";
			return "{\"res\":\"0\",\"QUEST_LIST\":[" + list + "]}";
		}

		string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/slp.user.get.my.point": return "{\"res\":\"0\",\"account_id\":\"acc7\",\"POINT\":\"42\"}";
				case "/sen/quest/questRequestList": return QuestList();
				case "/sen/quest/questRequest": return "{\"res\":\"0\",\"QUEST_ID\":\"" + form["quest_id"] + "\",\"ACCOUNT_POINT\":\"50\",\"CODE\":\"0\"}";
			}
			return null;
		}

		// The point flow reads the balance from slp.user.get.my.point, sets it and moves on to the permission flow.
		[Fact]
		public void PointFlowSetsTheServerBalanceAndMovesOnToPermissions()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Login();
				PointManager points = PritevioPlatform.GetAccountManager().GetPointManager();

				new PointFlow().FlowStart();
				Platform.RunUntil(() => requests.Paths().Contains("/sen/episode/permlistNew"));

				Assert.Equal("tok7", requests.Last("/slp.user.get.my.point")["access_token"]);
				Assert.Equal(42, points.GetMyPoint());
				Assert.Contains("/sen/episode/permlistNew", requests.Paths());

			}
		}

		// The quest flow sorts the server's quest list by the mission table: a done "join" mission is complete,
		// an undone profile mission in progress, and the first available check-in becomes today's attendance.
		[Fact]
		public void QuestFlowSortsTheQuestListByTheMissionTable()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Tables();
				Platform.Login();
				QuestsController quests = PritevioPlatform.GetQuestsController();

				new QuestFlow().FlowStart();
				Platform.RunUntil(() => quests.GetAttendanceQuestsList().Count > 0);

				Assert.Equal("acc7", requests.Last("/sen/quest/questRequestList")["account_id"]);
				Assert.Equal(new[] { "m_join" }, quests.GetCompleteQuestsList().ConvertAll(q => q.quest_ID).ToArray());
				Assert.Equal(new[] { "m_profile_1st" }, quests.GetProgressQuestsList().ConvertAll(q => q.quest_ID).ToArray());
				Assert.Equal(7, quests.GetAttendanceQuestsList().Count);
				Assert.Equal("m_checkin_3", quests.GetToDayAttendanceQuestID());
				Assert.False(quests.GetIsToDayAttendanceComplete());
			}
		}

		// In the main scene the attendance flow opens the attendance board, which claims today's check-in quest;
		// the reply's balance becomes the point balance.
		[Fact]
		public void AttendanceBoardClaimsTodaysCheckInAndTakesTheNewBalance()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Tables();
				Platform.Login();
				Platform.Bundle(TypePopupBundleSetup.PageModal, "PageModal", "PageModal_ModalAttendance");
				QuestsController quests = PritevioPlatform.GetQuestsController();
				quests.questModel.onQuestsCallback = quests.RefreshQuestList; // the quest flow's list, without the flows after it
				quests.questModel.RequestQuestsList();
				Platform.RunUntil(() => quests.GetAttendanceQuestsList().Count > 0);
				Platform.MainScene();

				new AttendanceFlow().FlowStart();
				Platform.RunUntil(() => requests.Paths().Contains("/sen/quest/questRequest"));
				EngineLoop.RunFrames(5);

				Assert.Equal("m_checkin_3", requests.Last("/sen/quest/questRequest")["quest_id"]);
				Assert.Equal(50, PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint());
				Assert.True(Object.FindObjectOfType(typeof(ModalAttendance)) != null);
			}
		}
	}
}
