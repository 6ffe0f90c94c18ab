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
	}
}
