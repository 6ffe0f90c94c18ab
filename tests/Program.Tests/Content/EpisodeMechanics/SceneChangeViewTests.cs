using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The scene change effects of the AppMgr object as Resources/Mgr_Episode holds it.</summary>
	[Collection("engine")]
	public class SceneChangeViewTests : EngineTest
	{
		[Fact]
		public void TheScreenShotAndStarModesOfTheEpisodeManagerViewLoadTheirScenes()
		{
			Scene.Cam();
			SceneChange change = ((GameObject)Object.Instantiate(Resources.Load("Mgr_Episode"))).GetComponent<SceneChange>();
			EngineLoop.RunFrames(1);

			change.SetChangeSceneMode(1);
			change.SetSceneName("S102_C1");
			EngineLoop.Run(5f);
			Assert.Equal("S102_C1", Application.loadedLevelName);

			change.SetChangeSceneMode(2);
			change.SetSceneName("S102_C2");
			EngineLoop.Run(2f);
			Assert.Equal("S102_C2", Application.loadedLevelName);
		}
	}
}
