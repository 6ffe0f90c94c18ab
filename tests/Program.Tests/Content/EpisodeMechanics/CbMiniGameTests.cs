using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The Cb mini-game manager, its game item and check items.</summary>
	[Collection("engine")]
	public class CbMiniGameTests : EngineTest
	{
		GameObject shelf, prize;
		CbMiniGameMgr mgr;
		GameItem_Main item;

		GameObject[] MultiAnswerGame(int answers)
		{
			Scene.Cam(new Vector3(0f, 0f, -10f));
			shelf = new GameObject("Shelf");
			prize = new GameObject("Prize");
			GameObject mgrObject = Scene.Tagged("MiniGameMgr", "MiniGameMgr");
			mgr = mgrObject.AddComponent<CbMiniGameMgr>();
			GameObject[] checks = new GameObject[answers];
			for (int i = 0; i < answers; i++)
			{
				checks[i] = Scene.Box("Check" + i, new Vector3(-2f + 4f * i, 0f, 0f));
				checks[i].AddComponent<CbCheckItem03>();
			}
			GameObject itemObject = new GameObject("GameItem");
			item = itemObject.AddComponent<GameItem_Main>();
			item.bMultiAnswerMode = true;
			item.checkItems.AddRange(checks);
			item.endActionItem = Scene.Hider("EndItem", 0f, shelf);
			mgr.miniGameItems.Add(itemObject);
			mgr.successInteractionItem = Scene.Hider("SuccessItem", 0f, prize);
			EngineLoop.Run(0.5f);
			return checks;
		}

		[Fact]
		public void TappingEveryAnswerPlaysTheEndActionThenTheManagersSuccessAndEndsTheGame()
		{
			GameObject[] checks = MultiAnswerGame(2);

			Scene.Tap(checks[0]);
			Assert.Equal(1, item.CurrentCount);
			EngineLoop.Run(2.5f);
			Assert.True(shelf.activeSelf);

			Scene.Tap(checks[1]);
			Assert.Equal(2, item.CurrentCount);
			Assert.False(checks[0].activeSelf);
			EngineLoop.Run(1.2f);
			Assert.False(shelf.activeSelf);
			Assert.True(prize.activeSelf);

			EngineLoop.Run(1f);
			Assert.False(prize.activeSelf);
			Assert.True(mgr.gameObject.activeSelf);
			EngineLoop.Run(1.2f);
			Assert.False(mgr.gameObject.activeSelf);
		}

		[Fact]
		public void ASecondTapRightAfterAnAnswerIsDroppedUntilTheNextCountDelay()
		{
			GameObject[] checks = MultiAnswerGame(2);

			Scene.Tap(checks[0]);
			Scene.Tap(checks[1]);
			Assert.Equal(1, item.CurrentCount);

			EngineLoop.Run(0.6f);
			Scene.Tap(checks[1]);
			Assert.Equal(2, item.CurrentCount);
		}
	}
}
