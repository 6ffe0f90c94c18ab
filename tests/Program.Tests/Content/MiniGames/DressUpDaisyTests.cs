using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Dress up Daisy (210C3): dress, lace, and the dress rebuilt in a later scene.
	[Collection("engine")]
	public class DressUpDaisyTests : EngineTest
	{
		static GameObject Item(string name, int id, GameObject stage, float x)
		{
			GameObject item = Scene.Box(name, x, -3f, null, stage);
			ItemController_210C3 c = item.AddComponent<ItemController_210C3>();
			c.id = id;
			c.base_position = c.end_position = Scene.At(x, -3f).transform;
			return item;
		}

		[Fact]
		public void DraggingADressAndALaceOntoDaisySavesBothAndTheNextSceneWearsThem()
		{
			Camera cam = Scene.OrthoCam();
			GameObject[] stages = Scene.Objs("Stage", 2, true);
			GameObject dress = Item("dress", 1, stages[0], 2f);
			GameObject lace = Item("lace", 0, stages[1], -2f);
			GameController_210C3 game = new GameObject("Game").AddComponent<GameController_210C3>();
			Touch_Controller_Multi touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
			touch.targetCamera = cam;
			touch.game_Controller = game.gameObject;
			game.touchController = touch;
			game.stage = stages;
			game.question = Scene.Objs("Question", 2);
			game.guideHand = Scene.Objs("Hand", 2);
			game.feedback = game.soundSuccessDeco = Scene.Objs("Feedback", 1);
			game.dressObject = Scene.Objs("Dress", 2);
			game.laceObject = Scene.Objs("Lace", 2);
			game.daisyBefore = Scene.Obj("DaisyBefore");
			game.daisyDress = Scene.Obj("npc_daisy_dress", false);
			game.weMakeDaisyDress = Scene.Obj("WeMakeDaisyDress");
			game.daisyDress.transform.parent = game.weMakeDaisyDress.transform;
			game.effectDress = game.soundQuestionStart = game.checkButton = game.backPlane = Scene.Obj("Fx");
			game.pointDress = Scene.Obj("PointDress").transform;
			game.guideLine = Scene.Obj("GuideLine").transform;
			game.end = Scene.Obj("End", false);
			EngineLoop.Run(1.1f);
			Assert.True(game.question[0].activeSelf);

			touch.gameObject.SetActive(true);
			Scene.Drag(cam, dress, Scene.At(0f, 0f));
			Assert.True(game.dressObject[1].activeSelf && game.daisyDress.activeSelf);
			Assert.False(game.daisyBefore.activeSelf);
			EngineLoop.Run(5f);
			Assert.Equal(1f, cam.orthographicSize);
			Assert.True(game.question[1].activeSelf);

			touch.gameObject.SetActive(true);
			Scene.Drag(cam, lace, Scene.At(0f, 0f));
			Assert.True(game.laceObject[0].activeSelf);
			EngineLoop.Run(1.1f);
			Assert.True(game.end.activeSelf);

			Application.LoadLevel("E210_C4");
			EngineLoop.RunFrames(1);
			SetupDaisyDress_210C3 setup = new GameObject("Setup").AddComponent<SetupDaisyDress_210C3>();
			setup.tmpDress = Scene.At(1f, 1f);
			setup.dressObject = Scene.Objs("DressAgain", 2);
			setup.laceObject = Scene.Objs("LaceAgain", 2);
			EngineLoop.RunFrames(1);
			Assert.True(setup.dressObject[1].activeSelf && !setup.dressObject[0].activeSelf);
			Assert.True(setup.laceObject[0].activeSelf && !setup.laceObject[1].activeSelf);
		}
	}
}
