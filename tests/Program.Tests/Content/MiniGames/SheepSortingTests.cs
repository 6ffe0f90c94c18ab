using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Sheep sorting by size (ZDrag).
	[Collection("engine")]
	public class SheepSortingTests : EngineTest
	{
		static ZDrag Game(out Camera cam, out GameObject[] sheep)
		{
			GameObject camObj = new GameObject("Camera");
			camObj.tag = "MainCamera";
			camObj.transform.position = new Vector3(3f, 20f, -16f);
			camObj.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			cam = camObj.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 10f;

			GameObject flock = Scene.Obj("0_sheeps");
			sheep = new GameObject[6];
			Transform[] slots = new Transform[6];
			for (int i = 0; i < 6; i++)
			{
				sheep[i] = Scene.Box(i < 3 ? "sheep_small" : "sheep_big", 0f, 0f, null, flock);
				sheep[i].AddComponent<Rigidbody>();
				Scene.Obj("Dust").AddComponent<ParticleEmitter>().transform.parent = sheep[i].transform;
				slots[i] = Scene.At(i * 2f - 5f, 0f).transform;
				slots[i].position = new Vector3(i * 2f - 5f, 0f, -16f);
			}
			Scene.Box("SmallBottom", 9f, -1f).transform.position = new Vector3(9f, -1f, -16f);

			ZDrag game = new GameObject("Game").AddComponent<ZDrag>();
			WaitDialogPlayer wait = game.gameObject.AddComponent<WaitDialogPlayer>();
			wait.Dialog_Wait = Scene.Obj("Wait", false);
			wait.waitTime = 100f;
			game.sheeps = sheep;
			game.sheepsPos = slots;
			game.centerWall = Scene.Box("Wall", 0f, 50f);
			game.Dialog_SmallSuccess = Scene.Obj("SmallYes", false);
			game.Dialog_BigSuccess = game.Dialog_End = game.Dialog_BigFail = game.Dialog_SmallFail = Scene.Obj("Dialogs", false);
			game.Dialog_touchAction = game.Dialog_touchEndAction = Scene.Objs("Baa", 1);
			game.LimitPos_SmallLeft = game.LimitPos_SmallRight = game.LimitPos_BigLeft = game.LimitPos_BigRight = Scene.At(0f, 0f).transform;
			game.LimitPos_Top = game.LimitPos_Bottom = game.Pos_EnableArea = game.LimitPos_SmallLeft;
			game.Eff_Guide = game.Eff_HandGuide = Scene.Obj("Guide", false);
			game.Snd_touchBegan = game.Snd_touchMove = game.Snd_touchRelease = Scene.Sound();
			EngineLoop.RunFrames(1);
			return game;
		}

		[Fact]
		public void ASmallSheepDraggedIntoTheSmallPenStaysAndABigOneIsSentBackToItsPlace()
		{
			Camera cam;
			GameObject[] sheep;
			ZDrag game = Game(out cam, out sheep);
			GameObject pen = Scene.At(9f, 0f);
			pen.transform.position = new Vector3(9f, 0f, -16f);

			Vector3 bigHome = sheep[4].transform.position;
			Scene.Drag(cam, sheep[4], pen);
			Assert.True(sheep[4].transform.position.x > 5.5f);
			EngineLoop.Run(0.6f);
			Assert.Equal(bigHome.x, sheep[4].transform.position.x, 3);
			Assert.Equal(bigHome.z, sheep[4].transform.position.z, 3);
			Assert.False(game.Dialog_SmallSuccess.activeSelf);

			Scene.Drag(cam, sheep[1], pen);
			Assert.True(game.Dialog_SmallSuccess.activeSelf);
			Assert.Equal("sheep_s_t", sheep[1].name);
			Assert.True(sheep[1].rigidbody.useGravity);
		}

		[Fact]
		public void ASmallSheepDroppedOnAPlacedSmallSheepStaysAndOnAPlacedBigSheepIsSentBack()
		{
			Camera cam;
			GameObject[] sheep;
			ZDrag game = Game(out cam, out sheep);
			GameObject placedSmall = Scene.Box("sheep_s_t", new Vector3(9f, 0f, -16f));
			GameObject placedBig = Scene.Box("sheep_b_t", new Vector3(11f, 0f, -16f));

			Scene.Drag(cam, sheep[1], placedSmall);
			Assert.True(game.Dialog_SmallSuccess.activeSelf);
			Assert.Equal("sheep_s_t", sheep[1].name);

			Vector3 home = sheep[2].transform.position;
			Scene.Drag(cam, sheep[2], placedBig);
			EngineLoop.Run(0.6f);
			Assert.Equal(home.x, sheep[2].transform.position.x, 3);
			Assert.Equal("sheep_small_2", sheep[2].name);
		}
	}
}
