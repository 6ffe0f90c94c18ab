using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Cookie dough, roll, cut and pack (e205 W4).
	[Collection("engine")]
	public class CookieDoughTests : EngineTest
	{
		[Fact]
		public void RollingThePinOverTheDoughMakesSmallDoughsUntilTheEndDialog()
		{
			Camera cam = Scene.Cam(new Vector3(0, 20, 0), true);
			GameObject pin = Scene.Box("RollingPin", new Vector3(0, 0, -1));
			pin.AddComponent<Rigidbody>().isKinematic = true;
			GameObject counterBox = Scene.Box("DoughLine", new Vector3(0, 0, 1.5f));
			counterBox.GetComponent<BoxCollider>().isTrigger = true;
			GameController_e205_w4 game = new GameObject("Game").AddComponent<GameController_e205_w4>();
			game.cam = cam;	// the game's own Start hides the base one that would find it
			game.DragModeEnable = true;
			game.triggerCounter = counterBox.AddComponent<TriggerExitCounter>();
			game.mainDough = new GameObject("MainDough");
			game.Origin_Dough = Scene.Obj("OriginDough", false);
			game.Obj_smallDoughs = Scene.Objs("SmallDoughShown", 10);
			game.StoredDoughs = new GameObject("StoredDoughs");
			game.RollingPin = pin;
			game.Dialog_Start = Scene.Obj("DialogStart", false);
			game.Dialog_Wait = Scene.Obj("DialogWait", false);
			game.Dialog_End = Scene.Obj("DialogEnd", false);
			game.Eff_GuideHand = new GameObject("GuideHand");
			game.Snd_DoughAppear = Scene.Sound("SndDough");
			game.Snd_Clear = Scene.Sound("SndClear");
			game.Limit_Top = Scene.Point("LimitTop", new Vector3(0, 0, 3));
			game.Limit_Bottom = Scene.Point("LimitBottom", new Vector3(0, 0, -3));
			game.waitTime = 100f;
			EngineLoop.RunFrames(1);
			Assert.True(game.Dialog_Start.activeSelf);

			Input.PointerDown(Scene.Screen(cam, pin.transform.position));
			EngineLoop.RunFrames(2);
			Assert.False(game.Eff_GuideHand.activeSelf);
			Input.PointerMove(Scene.Screen(cam, new Vector3(2, 0, 6)));	// pushed past the top edge, and sideways
			EngineLoop.RunFrames(2);
			Assert.Equal(new Vector3(0, 0, 3), pin.transform.position);
			for (int i = 0; i < 22 && !game.Obj_smallDoughs[9].activeSelf; i++)
			{
				Input.PointerMove(Scene.Screen(cam, new Vector3(0, 0, 1.5f)));
				EngineLoop.RunFrames(2);
				Input.PointerMove(Scene.Screen(cam, new Vector3(0, 0, -1)));
				EngineLoop.RunFrames(2);
				if (i == 2)
				{
					Assert.True(game.Obj_smallDoughs[0].activeSelf);
					Assert.False(game.Obj_smallDoughs[1].activeSelf);
					Assert.Equal(1, game.StoredDoughs.transform.childCount);
				}
			}
			Assert.True(game.Obj_smallDoughs[9].activeSelf);
			Assert.Equal(10, game.StoredDoughs.transform.childCount);
			EngineLoop.Run(2.2f);
			Assert.False(pin.activeSelf);
			Assert.True(game.Dialog_End.activeSelf);
		}
	}
}
