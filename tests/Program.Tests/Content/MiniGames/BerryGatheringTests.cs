using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Berry gathering with ladybugs (104c1/104c3).
	[Collection("engine")]
	public class BerryGatheringTests : EngineTest
	{
		[Fact]
		public void TappingABushRevealsABerryAndLobsItsFruitIntoTheBasket()
		{
			Camera cam = Scene.OrthoCam();
			GameObject basket = Scene.At(3f, -2f);
			GameObject fruitHolder = Scene.Obj("FruitHolder");
			GameObject bush = Scene.Box("Bush", -2f, 1f, "Player", fruitHolder);
			parabolaMove_104c3 lob = bush.AddComponent<parabolaMove_104c3>();
			lob.parentObject = fruitHolder;
			lob.core = Scene.Obj("Core");
			lob.berrysPosHeart = new GameObject[] { basket };

			gameManager_104c3 game = new GameObject("Game").AddComponent<gameManager_104c3>();
			game.cam = cam;
			game.berryTree = new Animator[] { new GameObject("Tree").AddComponent<Animator>() };
			game.allObj = new GameObject[0];
			game.blueberry = Scene.Objs("Berry", 1);
			game.nextScene = Scene.Objs("Next", 1);
			game.appearEff = Scene.Obj("AppearEff", false);
			game.scaleValue = 1f;
			game.clickSE = game.berryTreeSE = game.berryAppearSE = Scene.Sound();
			game.bStart = true;
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, bush);
			Assert.False(game.bStart);
			EngineLoop.Run(3f);

			Assert.True(game.blueberry[0].activeSelf);
			Assert.True(game.bStart);
			Assert.False(bush.activeSelf);
			Assert.Equal(basket.transform.position, fruitHolder.transform.position);
		}
	}
}
