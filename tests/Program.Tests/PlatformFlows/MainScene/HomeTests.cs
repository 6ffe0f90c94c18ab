using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.MainScene
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;

	[Collection("engine")]
	public class HomeTests : MainSceneTest
	{
		/// <summary>The main scene landed with the platform data set (the platformData_setting_end flow's broadcast).</summary>
		static MainController Home()
		{
			Stage.Build();
			Platform.Login();
			MainController main = Stage.Land();
			PritevioPlatform.GetAppManager().PlatformMainSceneLandingEnd();
			EngineLoop.RunFrames(2);
			return main;
		}

		static GameObject At(MainController main, string path)
		{
			return main.transform.Find(path).gameObject;
		}

		// A level tab shows that level's steps; a step of a level in service opens its episode list, one of a
		// level not yet in service (levels 3-4 by default) opens the "coming soon" popup instead.
		[Fact]
		public void LevelTabShowsItsStepsAndAStepOpensItsEpisodes()
		{
			MainController main = Home();

			Platform.Click(At(main, "TapController/TapLevel1"));
			EngineLoop.Run(0.5f);
			Assert.Equal(1, main.GetSelectTap());
			GameObject step = At(main, "LevelViewController/LevelView1/ScrollView/Wrap/Step0");
			Assert.Equal("Hello, World", step.GetComponent<StepView>().episodeStepName.text);

			Platform.Click(step);
			EngineLoop.Run(0.5f);
			Assert.True(At(main, "LevelViewController/EpisodeViewController").activeInHierarchy);
			List<string> titles = new List<string>();
			foreach (EpisodeView episode in main.GetComponentsInChildren<EpisodeView>())
				titles.Add(episode.labelTitle.text);
			Assert.Equal(new[] { "e101_w1 Hello, Friends", "e101_w2 My Colors", "e101_w3 Count to Five", "e101_w4 Shapes Around Me" }, titles);

			Platform.Click(At(main, "TapController/TapLevel3"));
			EngineLoop.Run(0.5f);
			Platform.Click(At(main, "LevelViewController/LevelView3/ScrollView/Wrap/Step0"));
			EngineLoop.Run(0.5f);
			Assert.False(At(main, "LevelViewController/EpisodeViewController").activeInHierarchy);
			Assert.True(PritevioPlatform.GetPopupManager().PickIndexKeyPopup("PopupCommingSoon").gameObject.activeInHierarchy);
		}

		// Deep links move the home screen to a level tab, open the option page, and mark the store visit that
		// the store-review mission looks for.
		[Fact]
		public void DeepLinksSelectATabOpenAPageAndMarkTheStoreVisit()
		{
			MainController main = Home();
			PageSelector selector = PritevioPlatform.GetPageSelector();

			selector.GotoPage("main_lv2");
			EngineLoop.Run(0.5f);
			Assert.Equal(2, main.GetSelectTap());

			selector.GotoPage("option_main");
			EngineLoop.Run(1f);
			Assert.True(Object.FindObjectOfType<OptionMenu>().gameObject.activeInHierarchy);

			selector.GotoPage("webview_store");
			Assert.Equal(1, PlayerPrefs.GetInt("webview_store"));
		}

		// The option page shows the version and, for a guest, the guest label; its BGM switch stores the choice.
		[Fact]
		public void OptionPageShowsVersionAndItsBgmSwitchStoresTheChoice()
		{
			Home();
			PritevioPlatform.GetPageSelector().GotoPage("option_main");
			EngineLoop.Run(1f);
			OptionMenu option = Object.FindObjectOfType<OptionMenu>();

			Assert.Equal("2.6.3_47.01_Live_g", option.labelVersion.text);
			Platform.Click(option.bgSoundSwitchButton.gameObject);
			EngineLoop.RunFrames(1);
			Assert.Equal(0, PlayerPrefs.GetInt("BgmOnOff", 1));
		}

		// In Korea, without a choice yet, the push agreement page opens; "yes" stores the choice and, after its
		// toast, the flow moves on (to attendance and the flows after it).
		[Fact]
		public void KoreanAccountIsAskedForPushAgreementAndYesIsStored()
		{
			Home();
			PlayerPrefs.SetString(Ralnerel.RalnerelServiceEnvironments.KEY_COUNTRY, "kr");
			PritevioPlatform.GetFlowController().NextFlow(FlowName.app_push_agree);
			EngineLoop.Run(1.5f);
			PopupAppPushAgree page = Object.FindObjectOfType<PopupAppPushAgree>();
			Assert.True(page.gameObject.activeInHierarchy);
			Assert.Equal(FlowName.app_push_agree, FlowController.currentFlowName);

			Platform.Click(page.transform.Find("BtnYes").gameObject);
			EngineLoop.Run(5f);
			Assert.Equal(1, PlayerPrefs.GetInt("APP_PUSH_ALLOW"));
			Assert.NotEqual(FlowName.app_push_agree, FlowController.currentFlowName);
		}

		// With the promotion event on, a guest without a login record gets the join promotion on the home screen.
		[Fact]
		public void GuestWithoutLoginRecordGetsTheJoinPromotion()
		{
			Stage.Build();
			PritevioPlatform.GetAccountManager().promotionEvent = true;
			Stage.Land();
			PritevioPlatform.GetAppManager().PlatformMainSceneLandingEnd();
			EngineLoop.Run(0.5f);

			Assert.True(PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_PromoJoin").gameObject.activeInHierarchy);
		}

		// The back key asks before quitting; confirming quits the app.
		[Fact]
		public void BackKeyAsksAndConfirmQuits()
		{
			MainController main = Home();
			main.gameObject.AddComponent<AppExitBackButton>();
			EngineLoop.RunFrames(1);

			Input.SetKey(KeyCode.Escape, true);
			EngineLoop.RunFrames(1);
			Input.SetKey(KeyCode.Escape, false);
			EngineLoop.RunFrames(2);
			Assert.Equal("Alert_appfinish", Platform.Alert());
			Assert.False(EngineLoop.QuitRequested);

			AlertPopup alert = Object.FindObjectOfType<AlertPopup>();
			alert.OnSelectRightButton();
			EngineLoop.RunFrames(2);
			Assert.True(EngineLoop.QuitRequested);
		}
	}
}
