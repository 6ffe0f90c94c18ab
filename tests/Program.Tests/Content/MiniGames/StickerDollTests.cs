using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Sticker dolls (215C1).
	[Collection("engine")]
	public class StickerDollTests : EngineTest
	{
		static GameObject Sticker(string name, GameObject stage, float x, float y)
		{
			GameObject item = Scene.Box(name, x, y, null, stage);
			ItemController_215C1 c = item.AddComponent<ItemController_215C1>();
			c.base_position = Scene.At(x, y).transform;
			c.end_position = Scene.At(x, -6f).transform;
			c.uiSize = c.successSize = Vector3.one;
			return item;
		}

		[Fact]
		public void AStickerInsideTheDollSticksOnAnOutsideOneReturnsAndCheckBringsTheNextStickers()
		{
			Camera cam = Scene.OrthoCam();
			GameObject[] stages = Scene.Objs("Stage", 2, true);
			GameObject star = Sticker("Star", stages[0], 4f, -3f), heart = Sticker("Heart", stages[0], 2f, -3f);
			GameObject moon = Sticker("Moon", stages[1], 9f, -3f);
			moon.GetComponent<ItemController_215C1>().base_position.position = new Vector3(-2f, -3f, 0f);
			Doll_215C1 bear = new GameObject("Bear").AddComponent<Doll_215C1>();
			bear.zoomInScale = Vector3.one;
			bear.intersectRange = Scene.Obj("Range", false);
			bear.soundStart = Scene.Obj("Sound");
			IntersectPoint_215C1 range = bear.intersectRange.AddComponent<IntersectPoint_215C1>();
			range.point = new Transform[] { Scene.At(-1f, -1f).transform, Scene.At(1f, -1f).transform, Scene.At(1f, 1f).transform, Scene.At(-1f, 1f).transform };
			range.center = Scene.At(0f, 0f).transform;
			range.guideLine = Scene.Obj("GuideLine");

			GameController_215C1 game = new GameObject("Game").AddComponent<GameController_215C1>();
			Touch_Controller_Multi touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
			touch.targetCamera = cam;
			touch.game_Controller = game.gameObject;
			game.touchController = touch;
			game.waitingMessageObject = new GameObject("Waiting").AddComponent<WaitingMessage>();
			game.stage = stages;
			game.dolls = new GameObject[] { bear.gameObject };
			game.dollMeshObject = Scene.Objs("BearMesh", 1, true);
			game.range = new IntersectPoint_215C1[] { range };
			game.stickerBG = Scene.Objs("StickerBG", 1);
			game.dialogGuide = game.soundStickerStart = game.soundStickerDeco = game.soundStickerFail = Scene.Obj("Fx", false);
			game.checkButton = Scene.Box("check_Button", 4f, 3f);
			EngineLoop.Run(7f);
			Assert.True(bear.intersectRange.activeSelf);

			touch.gameObject.SetActive(true);
			Scene.Drag(cam, star, Scene.At(0.3f, 0.2f));
			Assert.Same(game.dollMeshObject[0].transform, star.transform.parent);
			Assert.True(game.checkButton.activeSelf);
			Scene.Drag(cam, heart, Scene.At(3f, 2f));
			EngineLoop.Run(1.2f);
			Assert.Equal(new Vector3(2f, -3f, 0f), heart.transform.position);

			Scene.Tap(cam, game.checkButton);
			EngineLoop.Run(1.2f);
			Assert.False(heart.activeSelf);
			Assert.True(star.activeSelf);
			Assert.Equal(new Vector3(-2f, -3f, 0f), moon.transform.position);
		}
	}
}
