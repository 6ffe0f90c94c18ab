using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>SceneChange on the AppMgr object and the small loaders.</summary>
	[Collection("engine")]
	public class SceneChangeTests : EngineTest
	{
		static SceneChange AppMgr()
		{
			GameObject app = Scene.Tagged("AppMgr", "AppMgr");
			Object.DontDestroyOnLoad(app);
			SceneChange change = app.AddComponent<SceneChange>();
			change.mgr_Episode = app.AddComponent<Mgr_Episode>();
			change.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
			change.uiCamera.transform.parent = app.transform;
			change.obj_BlockPlane = new GameObject("BlockPlane");
			change.obj_BlockPlane.AddComponent<MeshRenderer>();
			change.obj_BlockPlane.transform.parent = app.transform;
			change.obj_BlockPlane.SetActive(false);
			change.obj_MapBG = new GameObject("MapBG");
			change.obj_MapBG.AddComponent<MeshRenderer>();
			change.obj_MapBG.transform.parent = app.transform;
			change.obj_MapOpenAnim = new GameObject("MapOpen");
			change.obj_MapOpenAnim.transform.parent = app.transform;
			change.obj_MapCloseAnim = new GameObject("MapClose");
			change.obj_MapCloseAnim.transform.parent = app.transform;
			EngineLoop.RunFrames(1);
			return change;
		}

		[Fact]
		public void AGameEndingThroughAppMgrFadesTheBlockPlaneInLoadsTheSceneAndFadesOut()
		{
			SceneChange change = AppMgr();
			GameObject ending = new GameObject("Ending");
			ending.AddComponent<CbActionItem_LoadLevelApplyLoadCutScene>().sceneName = "S102_C1";
			EngineLoop.RunFrames(1);

			ending.SendMessage("ActionStart");
			EngineLoop.RunFrames(3);
			Assert.True(change.obj_BlockPlane.activeSelf);
			Assert.Equal("", Application.loadedLevelName);

			EngineLoop.Run(1.5f);
			Assert.Equal("S102_C1", Application.loadedLevelName);
			Assert.Equal("S102_C1", PlayerPrefs.GetString("World.loadedLevelName"));
			EngineLoop.Run(1.5f);
			Assert.True(change.obj_BlockPlane.renderer.material.color.a < 0.1f);
		}

		[Fact]
		public void FinishingAnEpisodeOneChapterMarksItDoneAndOpensTheEpisodeMap()
		{
			SceneChange change = AppMgr();
			World.loadedLevelName = "episode1_C2";
			change.sceneName = "episode1_C2";

			change.SendMessage("SetSceneName", "episode1_map");
			Assert.True(change.mgr_Episode.CheckSuccessChapter());
			Assert.Equal("episode1_C2", PlayerPrefs.GetString("SuccessChapterName"));
			Assert.True(change.obj_MapOpenAnim.activeSelf);
			EngineLoop.Run(1f);
			Assert.Equal("episode1_map", Application.loadedLevelName);
		}
	}
}
