using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Headband conveyor and jewel press (128_c3).
	[Collection("engine")]
	public class JewelPressTests : EngineTest
	{
		static Transform[] Points(string name, float y)
		{
			Transform[] a = new Transform[4];
			for (int i = 0; i < 4; i++)
				a[i] = Scene.At(i * 2f - 3f, y).transform;
			return a;
		}

		[Fact]
		public void PressingAJewelButtonStampsThatJewelOnTheHeadbandAndTheBeltBringsTheNext()
		{
			Camera cam = Scene.OrthoCam();
			GameObject belt = Scene.Obj("Belt");
			belt.AddComponent<MoveController_128_c3>();
			GameObject band = Scene.Obj("Headband0");
			band.transform.parent = belt.transform;
			band.AddComponent<HairbandController_128_c3>().jewel = new GameObject[4];
			Scene.Obj("Headband_toon").transform.parent = band.transform;
			GameObject jewelSpot = Scene.At(0f, 3f);
			jewelSpot.name = "trans_jewel";
			jewelSpot.transform.parent = band.transform;
			Scene.Obj("Headband_next").transform.parent = belt.transform;

			GameController_128_c3_2 game = new GameObject("Game").AddComponent<GameController_128_c3_2>();
			belt.GetComponent<MoveController_128_c3>().gameCon_2 = game;
			HairbandController_128_c3 hairband = band.GetComponent<HairbandController_128_c3>();
			for (int i = 0; i < 4; i++)
			{
				GameObject jewel = Scene.Obj("Jewel" + i, false);
				GameObject sparkle = Scene.Obj("Sparkle");
				sparkle.transform.parent = Scene.Obj("Fx").transform;
				sparkle.transform.parent.parent = jewel.transform;
				hairband.jewel[i] = jewel;
				game.touchObject[i] = Scene.Box("Button" + i, i * 2f - 3f, -3f, "MiniGameItem");
			}
			game.cam = cam;
			game.hairBandParent = belt;
			game.btn_down = Points("Down", -3.5f);
			game.btn_origin = Points("Origin", -3f);
			game.btnEff = Scene.Objs("BtnEff", 4);
			game.guideEff = Scene.Objs("GuideEff", 4);
			game.successAnswer = Scene.Objs("Answer", 4);
			game.guideObjs = new GameObject[0];
			game.conveyorBelt = Scene.Obj("BeltUV").AddComponent<ScrollingUVs>();
			game.conveyor_in = Scene.At(0f, 0f).transform;
			game.conveyor_in.position = new Vector3(0f, 0f, 1f);
			game.ui_Bar = game.machine = game.completeEff = game.daisyCrown = Scene.Obj("Machine");
			game.guide = Scene.Obj("Guide", false);
			game.bar_in = game.bar_out = game.machine_in = game.machine_out = game.pressPos = Scene.At(0f, 4f).transform;
			game.sound_moveUI = game.sound_moveUIwait = game.sound_press = game.sound_pushButton = game.sound_conveyorMove = Scene.Obj("Sound");
			game.waitActionItem = game.successActionItem = Scene.Obj("Actions");
			game.waitDelayTime = 30f;
			game.tweenTime = 0.5f;
			EngineLoop.RunFrames(1);
			game.SendMessage("Init");
			EngineLoop.RunFrames(1);
			Assert.True(game.guide.activeSelf);

			Scene.Tap(cam, game.touchObject[2]);
			Assert.False(game.guide.activeSelf);
			EngineLoop.Run(5f);

			Transform stamped = band.transform.Find("Jewel2(Clone)");
			Assert.NotNull(stamped);
			Assert.Equal(jewelSpot.transform.position, stamped.position);
			Assert.False(stamped.GetChild(0).GetChild(0).gameObject.activeSelf);
			Assert.True(game.successAnswer[2].activeSelf);
			Assert.Equal(game.btn_origin[2].position, game.touchObject[2].transform.position);
			Assert.InRange(belt.transform.position.z, -2.3f, -2f);
			Assert.True(game.guide.activeSelf);
		}
	}
}
