using System;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Number doors quiz (e211 W2 game 2).
	[Collection("engine")]
	public class E211NumberDoorTests : EngineTest
	{
		[Fact]
		public void TheDoorWithTheRoundsNumberSucceedsAndTheNextRoundStarts()
		{
			Camera cam = Scene.Cam();
			e211_w2_game2_Controller game = new GameObject("Game").AddComponent<e211_w2_game2_Controller>();
			game.cam = cam;
			game.startActionItem = Scene.Reactor("Start");
			game.endActionItem = Scene.Reactor("End");
			game.successActionItem = Scene.Reactor("Success");
			game.failActionItem = Scene.Reactor("Fail");
			game.waitActionItem = Scene.Reactor("Wait");
			game.waitDelayTime = 100f;
			game.guide = Scene.Obj("Guide", false);
			game.waitObject = Scene.Objs("WaitObject", 1);
			game.rightScene = Scene.Objs("RightScene", 3);
			game.startScene = Scene.Obj("StartScene", false);
			game.tunnelObject = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject door = Scene.Box("Door" + i, new Vector3(i * 3 - 3, 0, 10));
				door.tag = "MiniGameItem";
				e211_w2_game2_DoorCon con = door.AddComponent<e211_w2_game2_DoorCon>();
				con.trans_origin = Scene.Point("DoorOrigin" + i, door.transform.position);
				con.doorNumber = Scene.Objs("Number", 5);
				game.tunnelObject[i] = door;
			}
			EngineLoop.RunFrames(1);

			game.SendMessage("SettingNumber");	// the start scene's steps
			game.SendMessage("ActionStart");
			Assert.True(game.guide.activeSelf);
			int right = Array.IndexOf(game.gameNumber, 1);
			Assert.True(game.tunnelObject[right].GetComponent<e211_w2_game2_DoorCon>().doorNumber[0].activeSelf);
			Scene.Tap(cam, game.tunnelObject[(right + 1) % 3], 3);
			Assert.False(game.failActionItem.activeSelf);
			Assert.True(game.successActionItem.activeSelf);
			Scene.Tap(cam, game.tunnelObject[right], 3);
			Assert.False(game.successActionItem.activeSelf);
			Assert.True(game.rightScene[right].activeSelf);
			Assert.False(game.guide.activeSelf);

			game.SendMessage("StartCheckEndGame");
			EngineLoop.RunFrames(2);
			Assert.True(game.startScene.activeSelf);
			Assert.True(game.endActionItem.activeSelf);
		}
	}
}
