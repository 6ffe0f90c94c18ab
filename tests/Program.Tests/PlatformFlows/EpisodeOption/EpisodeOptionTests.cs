using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.EpisodeOption
{
	using MainSceneTest = Program.Tests.PlatformFlows.MainScene.MainSceneTest;
	using Stage = Program.Tests.PlatformFlows.MainScene.Stage;

	[Collection("engine")]
	public class EpisodeOptionTests : MainSceneTest
	{
		/// <summary>The platform (with the episode observer and the option menu view the Host's splash table places) while
		/// episode e101_w1 plays, as EpisodeSceneOpen leaves it: menu shown, observer on.</summary>
		static global::EpisodeOption Playing()
		{
			GameObject root = Stage.Build();
			ContentResourceController content = PritevioPlatform.GetContentResourceController();
			content.gameObject.AddComponent<EpisodeSceneChangeObserver>();
			GameObject view = (GameObject)Object.Instantiate(Resources.Load("Scenes/OBBEVO_SplashScene/EpisodeOption"), root.transform.Find("UIRoot"));
			view.name = "EpisodeOption";
			view.SetActive(false);
			content.iMenuObj = view;
			PritevioPlatform.GetAppManager().SetEpId("e101_w1");
			Application.LoadLevel("episode_e101_w1");
			EngineLoop.RunFrames(1);
			content.iMenuObj.SetActive(true);
			EpisodeSceneChangeObserver.StartSession();
			EngineLoop.RunFrames(1);
			return view.GetComponent<global::EpisodeOption>();
		}

		static void Click(global::EpisodeOption option, string path)
		{
			GameObject go = option.transform.Find(path).gameObject;
			UICamera.Notify(go, "OnPress", true);
			UICamera.Notify(go, "OnPress", false);
			UICamera.Notify(go, "OnClick", null);
		}

		// Holding "i" for 0.7 s pauses the episode and opens the menu; voice, subtitle language and captions are
		// stored as preferences; Continue resumes; Home returns to the main scene and ends the episode session.
		[Fact]
		public void HeldIButtonOpensTheMenuWhoseChoicesAreStoredAndHomeEndsTheEpisode()
		{
			global::EpisodeOption option = Playing();
			ContentResourceController content = PritevioPlatform.GetContentResourceController();
			GameObject iButton = option.transform.Find("IButton").gameObject;

			UICamera.Notify(iButton, "OnPress", true);
			EngineLoop.Run(0.5f);
			Assert.False(option.optionUI.activeSelf);
			EngineLoop.Run(0.3f);
			Assert.True(option.optionUI.activeSelf);
			Assert.False(iButton.activeSelf);
			Assert.Equal(0f, Time.timeScale);

			Click(option, "OptionUI/Voice/Opt1");
			Click(option, "OptionUI/SubTitle/Opt1");
			Assert.Equal(1, PlayerPrefs.GetInt("EpVoiceLanguage"));
			Assert.Equal(1, PlayerPrefs.GetInt("CurrentSubLanguage"));
			Assert.Equal(1, PlayerPrefs.GetInt("CaptionVisible"));
			Click(option, "OptionUI/SubTitleOnOff");
			Assert.Equal(-1, PlayerPrefs.GetInt("CaptionVisible"));

			Click(option, "OptionUI/BtnContinue");
			Assert.False(option.optionUI.activeSelf);
			Assert.True(iButton.activeSelf);
			Assert.Equal(1f, Time.timeScale);

			UICamera.Notify(iButton, "OnPress", true);
			EngineLoop.Run(0.8f);
			Assert.True(option.epVoiceRadioButton.SelectButtonArray[1].activeSelf);
			Assert.True(option.epSubTitleSwitchButton.offObj.activeSelf);
			Click(option, "OptionUI/BtnHome");
			EngineLoop.RunFrames(2);

			Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(content.GetComponent<EpisodeSceneChangeObserver>().enabled);
		}

		// Captions switched off in the menu stay off when the platform starts again.
		[Fact]
		public void CaptionsSwitchedOffStayOffAtTheNextStart()
		{
			PlayerPrefs.SetInt("CaptionVisible", -1);
			World.langCaptionIdx = 0;
			Stage.Build();
			EngineLoop.RunFrames(1);

			Assert.Equal(-1, World.langCaptionIdx);
		}

		// The menu opens only on a hold: "i" released before 0.7 s leaves the episode running.
		[Fact]
		public void ShortTapOnIButtonDoesNotOpenTheMenu()
		{
			global::EpisodeOption option = Playing();
			GameObject iButton = option.transform.Find("IButton").gameObject;

			UICamera.Notify(iButton, "OnPress", true);
			EngineLoop.Run(0.3f);
			UICamera.Notify(iButton, "OnPress", false);
			EngineLoop.Run(1f);

			Assert.False(option.optionUI.activeSelf);
			Assert.True(iButton.activeSelf);
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
