using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Cookie dough, the packing stage (GameController2_e205_w4).
	[Collection("engine")]
	public class CookiePackingTests : EngineTest
	{
		static readonly string[] Letters = { "Q", "R", "S", "T", "U" };

		static void Drag(Camera cam, Vector3 from, Vector3 to)
		{
			Input.PointerDown(Scene.Screen(cam, from));
			EngineLoop.RunFrames(2);
			Input.PointerMove(Scene.Screen(cam, to));
			EngineLoop.RunFrames(2);
			Input.PointerUp();
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void ACookieDroppedOnItsOwnLettersBoxIsPackedAndAllFivePackedEndTheGame()
		{
			Camera cam = Scene.Cam(new Vector3(0, 20, 0), true);
			GameController2_e205_w4 game = new GameObject("Game").AddComponent<GameController2_e205_w4>();
			game.Large_ControllChar = new GameObject[5];
			game.Small_ControllChar = new GameObject[5];
			game.Pos_UIOrigin = new Transform[5];
			game.Obj_Boxs = new TriggerScaler[5];
			game.Pos_BoxOrigin = new Transform[5];
			for (int i = 0; i < 5; i++)
			{
				game.Pos_UIOrigin[i] = Scene.Point("CookieSpot" + i, new Vector3(i * 3 - 6, 1, -4));
				game.Large_ControllChar[i] = Scene.Box("Large_" + Letters[i], game.Pos_UIOrigin[i].position);
				game.Small_ControllChar[i] = Scene.Box("Small_" + Letters[i], game.Pos_UIOrigin[i].position);
				game.Obj_Boxs[i] = Scene.Box(Letters[i] + "_Box", Vector3.zero).AddComponent<TriggerScaler>();
				game.Obj_Boxs[i].originScale = Vector3.one;
				game.Pos_BoxOrigin[i] = Scene.Point("BoxSpot" + i, new Vector3(i * 3 - 6, 0, 4));
			}
			game.Large_BoxedChar = Scene.Objs("LargeInBox", 5);
			game.Small_BoxedChar = Scene.Objs("SmallInBox", 5);
			game.Eff_GuideHand = new GameObject("GuideHand");
			game.Snd_Success = game.Snd_Fail = game.Snd_Select = game.Snd_Draging = game.Snd_DragEnd = game.Snd_Packing = Scene.Sound("Sound");
			game.Dialog_Click = Scene.Objs("Dialog_Click", 5);
			game.Dialog_EventEnd = Scene.Objs("Dialog_Packed", 5);
			game.Dialog_Success = Scene.Objs("Dialog_Success", 3);
			game.Dialog_Fail = Scene.Objs("Dialog_Fail", 3);
			game.Dialog_Wait = Scene.Objs("Dialog_Wait", 3);
			game.Dialog_End = Scene.Obj("Dialog_End", false);
			game.waitTime = 100f;
			game.zAxis = true;
			EngineLoop.RunFrames(1);
			game.SendMessage("touchEnable");	// the start dialog's last step

			for (int i = 0; i < 5; i++)
			{
				GameObject cookie = game.Large_ControllChar[i].activeSelf ? game.Large_ControllChar[i] : game.Small_ControllChar[i];
				GameObject wrong = game.Obj_Boxs[(i + 1) % 5].gameObject, right = game.Obj_Boxs[i].gameObject;
				Drag(cam, cookie.transform.position, wrong.transform.position);
				Assert.Contains(game.Dialog_Fail, d => d.activeSelf);
				Assert.NotSame(wrong.transform, cookie.transform.parent);
				EngineLoop.Run(1f);	// back in its place
				Drag(cam, cookie.transform.position, right.transform.position);
				Assert.True(game.Dialog_Click[i].activeSelf);
				Assert.Contains(game.Dialog_Success, d => d.activeSelf);
				Assert.Same(right.transform, cookie.transform.parent);
				EngineLoop.Run(2f);
				Assert.True(game.Dialog_EventEnd[i].activeSelf);
				foreach (GameObject d in game.Dialog_Fail)
					d.SetActive(false);
				foreach (GameObject d in game.Dialog_Success)
					d.SetActive(false);
			}
			Assert.True(game.Dialog_End.activeSelf);
		}
	}
}
