using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Tap matching pairs (110c1).
	[Collection("engine")]
	public class MatchingPairsTests : EngineTest
	{
		// The first half of the spots pairs with the second half, one guide a pair.
		static gameManager_110c1 Game(Camera cam, params GameObject[] spots)
		{
			gameManager_110c1 game = new GameObject("Game").AddComponent<gameManager_110c1>();
			game.cam = cam;
			game.col = spots;
			game.touchGuide = Scene.Objs("Guide", spots.Length / 2, true);
			game.StartAction = game.SuccessAction = game.FailAction = Scene.Obj("Sounds");
			game.waitDialog = Scene.Obj("Wait", false);
			game.touchEff = Scene.Obj("TouchEff", false);
			game.checkEff = Scene.Obj("CheckEff", false);
			game.parentObject = Scene.Obj("Effects");
			game.touchSE = game.gamebgm = Scene.Sound();
			game.waitTime = 10f;
			return game;
		}

		[Fact]
		public void TappingOneSideOfEachPairMatchesBothAndEndsWithTheSuccessAction()
		{
			Camera cam = Scene.OrthoCam();
			GameObject cat = Scene.Box("Cat", -3f, 2f), dog = Scene.Box("Dog", 3f, 2f);
			GameObject catShadow = Scene.Box("CatShadow", -3f, -2f), dogShadow = Scene.Box("DogShadow", 3f, -2f);
			GameObject marker;
			gameManager_110c1 game = Game(cam, cat, dog, catShadow, dogShadow);
			game.SuccessAction = Scene.Action("Success", out marker);
			EngineLoop.RunFrames(1);
			game.SendMessage("ClickEnable");

			Scene.Tap(cam, cat);
			Assert.False(catShadow.collider.enabled);
			Assert.False(game.touchGuide[0].activeSelf);
			Assert.True(dog.collider.enabled);

			Scene.Tap(cam, dogShadow);
			Assert.False(dog.collider.enabled);
			Assert.False(game.touchGuide[1].activeSelf);
			EngineLoop.Run(0.6f);
			Assert.False(marker.activeSelf);
		}

		[Fact]
		public void ARightSpotTappedDoesNotPlayTheFailAction()
		{
			Camera cam = Scene.OrthoCam();
			GameObject cat = Scene.Box("Cat", -3f, 2f), catShadow = Scene.Box("CatShadow", -3f, -2f);
			GameObject failMarker;
			gameManager_110c1 game = Game(cam, cat, catShadow);
			game.FailAction = Scene.Action("Fail", out failMarker);
			EngineLoop.RunFrames(1);
			game.SendMessage("ClickEnable");

			Scene.Tap(cam, cat);
			EngineLoop.Run(0.6f);
			Assert.True(failMarker.activeSelf);
		}
	}
}
