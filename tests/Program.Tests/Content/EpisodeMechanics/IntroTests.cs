using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The episode intro, where the child picks the story or the English episode.</summary>
	[Collection("engine")]
	public class IntroTests : EngineTest
	{
		static GameObject Off(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		[Fact]
		public void TheFirstIntroPlaysItsCutsceneAndTappingTheEpisodeBoxEndsTheIntroIntoChapterZero()
		{
			World.selectedEpisodeName = "episode1";
			World.selectedEnglishEpisodeName = "episode1_eng";
			Scene.Cam(new Vector3(0f, 0f, -10f));
			Controller_IntroSystem intro = new GameObject("Intro").AddComponent<Controller_IntroSystem>();
			intro.obj_LevelCutscenes = new[] { Off("Level1"), Off("Level2") };
			intro.cutscene_FirstStratLevel01 = Off("FirstStart1");
			intro.cutscenes_EndLevel01 = new[] { Off("EndStory"), Off("EndEnglish") };
			GameObject box = Scene.Box("EpisodeCheckBox", new Vector3(-2f, 0f, 0f));
			intro.checkbox_Episode = new[] { box, Off("Box2") };
			EngineLoop.RunFrames(1);
			Assert.True(intro.obj_LevelCutscenes[0].activeSelf);
			Assert.True(intro.cutscene_FirstStratLevel01.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("FirstIntro"));

			Scene.Tap(box);
			Assert.True(intro.cutscenes_EndLevel01[0].activeSelf);
			Assert.False(intro.cutscenes_EndLevel01[1].activeSelf);
			Assert.False(box.activeSelf);

			intro.SendMessage("ClickEpisode");
			EngineLoop.RunFrames(1);
			Assert.Equal("episode1_chapter0", Application.loadedLevelName);
			Assert.Equal("episode1_chapter0", PlayerPrefs.GetString("World.loadedLevelName"));
			World.selectedEpisodeName = World.selectedEnglishEpisodeName = string.Empty;
		}
	}
}
