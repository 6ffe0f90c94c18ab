using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Platform = Program.Tests.PlatformJobs.Jobs30to58.Platform;

namespace Program.Tests.PlatformJobs.MainScene
{
	[Collection("engine")]
	public class ScratchTests : MainSceneTest
	{
		[Fact]
		public void Explore()
		{
			System.Environment.SetEnvironmentVariable("UNITY_LOG", "1");
			Stage.Build();
			Platform.Login();
			MainController main = Stage.Land();
			System.Console.WriteLine("MAIN " + (main != null));
			PritevioPlatform.GetAppManager().PlatformMainSceneLandingEnd();
			EngineLoop.RunFrames(3);
			Platform.Click(main.transform.Find("TapController/TapLevel1").gameObject);
			EngineLoop.Run(1f);
			Transform lv = main.transform.Find("LevelViewController");
			for (int v = 0; v < 6; v++)
				System.Console.WriteLine("LV" + v + " " + lv.Find("LevelView" + v).gameObject.activeInHierarchy + " " + lv.Find("LevelView" + v + "/ScrollView/Wrap/Step0").GetComponent<StepView>().episodeStepName.text);
			Platform.Click(lv.Find("LevelView1/ScrollView/Wrap/Step0").gameObject);
			EngineLoop.Run(1f);
			System.Console.WriteLine("EPV " + lv.Find("EpisodeViewController").gameObject.activeInHierarchy);
			foreach (EpisodeView e in lv.GetComponentsInChildren<EpisodeView>(true))
				System.Console.WriteLine("EP " + e.ep_ID + " " + e.labelTitle.text + " " + e.gameObject.activeInHierarchy);
		}
	}
}
