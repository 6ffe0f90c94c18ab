using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The backpack chooser, which starts the chosen item's game and loads its next scene.</summary>
	[Collection("engine")]
	public class BackPackTests : EngineTest
	{
		[Fact]
		public void TheChosenBackpackItemsGameStartsAndItsSuccessLoadsThatItemsNextScene()
		{
			World.sceneParam = "BackPackItem 1";
			Controller_BackPack backPack = new GameObject("BackPack").AddComponent<Controller_BackPack>();
			backPack.CheckGameItems = new[] { new GameObject("MapGame"), new GameObject("TorchGame") };
			backPack.CheckItems = new GameObject[0];
			backPack.nextSceneName = new[] { "episode2_C1", "episode2_C2" };
			GameObject success = new GameObject("SuccessRelay");
			CbActionItem_SendMessage relay = success.AddComponent<CbActionItem_SendMessage>();
			relay.obj_Target = backPack.gameObject;
			relay.string_Message = "SuccessActionItem";
			EngineLoop.RunFrames(1);
			Assert.False(backPack.CheckGameItems[0].activeSelf);
			Assert.True(backPack.CheckGameItems[1].activeSelf);

			success.SendMessage("StartSuccessAction");
			EngineLoop.Run(0.2f);
			Assert.Equal("episode2_C2", Application.loadedLevelName);
			Assert.Equal("episode2_C2", PlayerPrefs.GetString("World.loadedLevelName"));
			World.sceneParam = string.Empty;
		}

		[Fact]
		public void WithSeveralQuestionsASuccessMovesToTheNextItemBeforeAnyLoad()
		{
			World.sceneParam = string.Empty;
			Controller_BackPack backPack = new GameObject("BackPack").AddComponent<Controller_BackPack>();
			backPack.IsMultipleQuestions = true;
			backPack.CheckGameItems = new[] { new GameObject("Q1"), new GameObject("Q2") };
			backPack.CheckItems = new GameObject[0];
			backPack.nextSceneName = new[] { "unused", "episode2_map" };
			EngineLoop.RunFrames(1);

			backPack.SuccessActionItem();
			Assert.False(backPack.CheckGameItems[0].activeSelf);
			Assert.True(backPack.CheckGameItems[1].activeSelf);
			EngineLoop.RunFrames(1);
			Assert.Equal("", Application.loadedLevelName);

			backPack.SuccessActionItem();
			EngineLoop.RunFrames(1);
			Assert.Equal("episode2_map", Application.loadedLevelName);
		}
	}
}
