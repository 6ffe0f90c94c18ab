using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.ViewsAndData
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;

	/// <summary>The report menu reads its texts from the built-in text bundle, the counts filled in.</summary>
	[Collection("engine")]
	public class ReportTextTests : EngineTest
	{
		[Fact]
		public void TheReportMenuShowsItsCardAndPlayCountsInWords()
		{
			Platform.Build();
			Platform.Tables();
			PritevioPlatform.GetLocalizeManager().SetXML();
			SelectReportMenu menu = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Report/Report_Main"))).GetComponentInChildren<SelectReportMenu>(true);

			menu.Refresh();

			Assert.Equal("0 cards", menu.reportCardCountText.text);
			Assert.Equal("0 min a day on average", menu.statisticsTotalPlayCountText.text);
		}

		// The phonics report counts a step whose phonics episode (third) is done, not its song (fourth): 1 step, 17%.
		[Fact]
		public void ThePhonicsReportCountsStepsWithTheirPhonicsEpisodeDone()
		{
			Platform.Build();
			Platform.Tables();
			Platform.Login();
			ProfileManager profiles = PritevioPlatform.GetAccountManager().GetProfileManager();
			profiles.AddProfileData(new ProfileData { pf_id = "p1", name = "Mia", birthday = "2019-05-02" });
			profiles.GetPlayHistoryManager().SetPlayHistoryDataArray("p1", new[] { new PlayHistoryData { episode_id = "e101_w3", play_count = "1" } });
			PritevioPlatform.GetReportManager().SetupLearningReport();
			LearningReportPhonics phonics = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Report/Report_Main"))).GetComponentInChildren<LearningReportPhonics>(true);

			phonics.RefreshData(1);

			Assert.Equal("1", phonics.currentCompleteVocaCountSmall.text);
			Assert.Equal("17%", phonics.currentCompleteVocaCountBig.text);
		}
	}
}
