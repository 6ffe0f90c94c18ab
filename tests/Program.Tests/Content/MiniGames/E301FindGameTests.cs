using System;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 find games (SHGameBase).
	[Collection("engine")]
	public class E301FindGameTests : EngineTest
	{
		[Fact]
		public void SeekingTheAskedLetterFailsOnAnotherAreaAndSucceedsOnItsOwnThenTheGameEnds()
		{
			Camera cam = Scene.Cam();
			CharSeekGameCon_E301_C5 game = new GameObject("Game").AddComponent<CharSeekGameCon_E301_C5>();
			game.gameCam = cam;
			game.touchAreas = new GameObject[] { Scene.Box("Father_A", new Vector3(-2, 0, 10)), Scene.Box("Mom_B", new Vector3(2, 0, 10)) };
			game.askQuestionScenes = Scene.Objs("Ask", 2);
			game.waitScenes = Scene.Objs("Wait", 2);
			game.successScenes = Scene.Objs("Success", 2);
			game.failScenes = Scene.Objs("Fail", 2);
			game.successEffs = Scene.Objs("SuccessEff", 2);
			foreach (GameObject eff in game.successEffs)
				eff.AddComponent<ParticleSystem>().duration = 0.5f;
			game.startScene = Scene.Obj("Start", false);
			game.endScene = Scene.Obj("End", false);
			game.gameDoneEff = Scene.Obj("Done", false);
			game.induceEff = Scene.Obj("Induce", false);
			game.successSound = game.failSound = game.gameDoneSound = Scene.Sound("Sound");
			game.charIndexes = new int[] { 0, 1 };
			game.gamePlayNum = 1;
			EngineLoop.RunFrames(1);
			Assert.True(game.startScene.activeSelf);

			Scene.End(game.startScene);
			game.SendMessage("AskQuestion");
			GameObject ask = Scene.Playing(game.askQuestionScenes);
			int asked = Array.IndexOf(game.askQuestionScenes, ask);
			Scene.End(ask);
			game.SendMessage("BeginGamePlay");
			Assert.True(game.induceEff.activeSelf);

			Scene.Tap(cam, game.touchAreas[1 - asked], 3);
			Assert.True(game.failScenes[asked == 0 ? 0 : 1].activeSelf);	// Father's voice or the other one
			Assert.False(game.induceEff.activeSelf);
			Scene.End(game.failScenes[asked == 0 ? 0 : 1]);
			game.SendMessage("BeginGamePlay");

			Scene.Tap(cam, game.touchAreas[asked], 3);
			Assert.True(game.successEffs[asked].activeSelf);
			EngineLoop.Run(0.6f);
			Assert.True(game.successScenes[asked].activeSelf);
			Scene.End(game.successScenes[asked]);
			game.SendMessage("AskQuestion");

			Assert.True(game.endScene.activeSelf);
			Assert.True(game.gameDoneEff.activeSelf);
			Assert.False(game.gameObject.activeSelf);
		}
	}
}
