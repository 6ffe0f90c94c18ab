using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Merry-go-round and big wheel ticket Q&A (e212 W4).
	[Collection("engine")]
	public class TicketRideTests : EngineTest
	{
		static readonly string[] Chars = { "V", "W", "X", "Y", "Z" };

		static GameController_e212w4g1 MerryGoRound(Camera cam)
		{
			GameController_e212w4g1 game = new GameObject("Game").AddComponent<GameController_e212w4g1>();
			game.UiCam = cam;
			GameObject spinner = Scene.Point("MerryGoRound", new Vector3(0, 0, 30)).gameObject;
			game.rotObj = spinner.AddComponent<ObjectSpin>();
			game.rotObj.Axis = new Vector3(0, 1, 0);
			game.rotObj.speed = 90f;
			foreach (Vector3 side in new[] { Vector3.left, Vector3.right })	// V and W ride on opposite sides
			{
				GameObject horse = Scene.Box((side.x < 0 ? "V" : "W") + "_Horse", new Vector3(0, 0, 30) + side * 5, spinner.transform);
				horse.AddComponent<Rigidbody>().isKinematic = true;
			}
			GameObject gate = Scene.Box("Gate", new Vector3(0, 0, 25));
			gate.GetComponent<BoxCollider>().isTrigger = true;
			gate.AddComponent<TriggerChecker_e212w4g1>().getter = game;
			game.Obj_Tickets = new GameObject[5];
			game.Pos_Ticket = new Transform[5];
			game.RidingPoisition = new Transform[5];
			for (int i = 0; i < 5; i++)
			{
				game.Obj_Tickets[i] = Scene.Box(Chars[i] + "_Ticket", Vector3.zero);
				game.Obj_Tickets[i].tag = "TouchAble";
				game.Pos_Ticket[i] = Scene.Point("TicketSlot" + i, new Vector3(i * 2 - 4, -2, 10));
				game.RidingPoisition[i] = Scene.Point("Saddle" + i, new Vector3(i, 1, 30), spinner.transform);
			}
			game.Dialog_QA = Scene.Objs("Dialog_QA", 5);
			game.Dialog_Currect = Scene.Objs("Dialog_Right", 5);
			game.Eff_Appear = Scene.Objs("Eff_Appear", 5);
			game.Obj_CharIco = Scene.Objs("CharIcon", 5);
			game.Obj_UnderLine = Scene.Objs("UnderLine", 5);
			game.Obj_LEDOn = Scene.Objs("LED", 5);
			game.Dialog_Fail = Scene.Objs("Dialog_Fail", 1);
			game.Dialog_Wait = Scene.Objs("Dialog_Wait", 1);
			game.Dialog_ending = Scene.Objs("Dialog_Ending", 1);
			game.Dialog_GameStart = Scene.Obj("Dialog_GameStart", false);
			game.Dialog_Chickin = Scene.Obj("Dialog_Chickin", false);
			game.GuideHand = Scene.Obj("GuideHand", false);
			game.Eff_Currect = Scene.Obj("Eff_Right", false);
			game.Obj_UIPanal = new GameObject("TicketPanel");
			game.ActionCam = new GameObject("ActionCam");
			game.ActionPritevio = new GameObject("Pritevio");
			game.ActionBoots = new GameObject("Boots");
			game.Pos_UIPop = game.Pos_UIHide = game.Pos_Zoom = game.Pos_Origin = Scene.Point("Spot", Vector3.zero);
			game.Pos_CamAction = new[] { game.Pos_Origin, game.Pos_Origin };
			game.Snd_Fail = game.Snd_Appear = game.Snd_Appear2 = game.Snd_LEDOn = game.Snd_RunMerry = Scene.Sound("Sound");
			game.triggerTime = 0.5f;
			game.waitTime = 100f;
			game.MaxFailCount = 2;
			return game;
		}

		[Fact]
		public void PickingEachRidersTicketLightsItsLedAndTheChosenLettersAreSaved()
		{
			Camera cam = Scene.Cam(Vector3.zero);
			GameController_e212w4g1 game = MerryGoRound(cam);
			EngineLoop.RunFrames(1);
			string[] chosen = new string[2];
			for (int round = 0; round < 2; round++)
			{
				Assert.True(game.Dialog_GameStart.activeSelf);
				game.Dialog_GameStart.SetActive(false);
				game.SendMessage("GameStart");	// the start dialog's last step
				game.rotObj.SendMessage("StartAction");
				Scene.RunUntil(() => System.Array.Exists(game.Dialog_QA, d => d.activeSelf), 10f);
				int asked = System.Array.FindIndex(game.Dialog_QA, d => d.activeSelf);
				Assert.InRange(asked, 0, 1);	// the V or the W horse stopped at the gate
				chosen[round] = Chars[asked];
				game.Dialog_QA[asked].SetActive(false);
				game.SendMessage("TicketPopUI");
				game.SendMessage("StartTicketSelect");
				Assert.True(game.GuideHand.activeSelf);

				Scene.Tap(cam, game.Obj_Tickets[4], 3);	// Z is never right
				EngineLoop.Run(2f);
				Assert.True(game.Dialog_Fail[0].activeSelf);
				game.Dialog_Fail[0].SetActive(false);
				if (round == 0)
					Assert.True(game.GuideHand.activeSelf);	// pick again
				else
				{
					Assert.True(game.Dialog_QA[asked].activeSelf);	// the second miss in all repeats the question
					game.Dialog_QA[asked].SetActive(false);
					game.SendMessage("StartTicketSelect");
				}
				Scene.Tap(cam, game.Obj_Tickets[asked], 3);
				Assert.True(game.Dialog_Currect[asked].activeSelf);
				EngineLoop.Run(2.5f);
				Assert.True(game.Obj_LEDOn[asked].activeSelf);
				Assert.False(game.Obj_Tickets[asked].activeSelf);
				Scene.RunUntil(() => game.Dialog_GameStart.activeSelf || game.Dialog_Chickin.activeSelf, 12f);
			}
			Assert.NotEqual(chosen[0], chosen[1]);
			Assert.True(game.Dialog_Chickin.activeSelf);
			Transform saddle = game.RidingPoisition[System.Array.IndexOf(Chars, chosen[0])];
			Assert.Same(game.rotObj.transform, game.ActionPritevio.transform.parent);	// Pritevio rides the chosen horse
			Assert.True(Vector3.Distance(saddle.position, game.ActionPritevio.transform.position) < 0.01f);
			game.SendMessage("EndingAction");
			EngineLoop.Run(2.5f);
			Assert.Equal(chosen[0], PlayerPrefs.GetString("e212w4_PritevioChar"));
			Assert.Equal(chosen[1], PlayerPrefs.GetString("e212w4_BootsChar"));
			Assert.True(game.Dialog_ending[0].activeSelf);
		}
	}
}
