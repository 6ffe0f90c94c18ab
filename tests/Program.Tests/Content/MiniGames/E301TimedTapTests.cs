using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 timed tap games (G2 numbers, G4 stack).
	[Collection("engine")]
	public class E301TimedTapTests : EngineTest
	{
		[Fact]
		public void TappingNumbersAgainstTheClockScoresThemAndTheGameEndsWhenTimeRunsOut()
		{
			Camera cam = Scene.Cam();
			GameObject controller = new GameObject("Controller");
			E301G2_ActionItemPlayer player = new GameObject("ActionItemPlayer").AddComponent<E301G2_ActionItemPlayer>();
			player.startActionItem = Scene.Reactor("Start");
			player.successActionItem = Scene.Reactor("Success");
			player.endActionItem = Scene.Reactor("End");
			player.waitActionItem = Scene.Reactor("Wait");
			player.waitDelayTime = 100f;
			E301G2_TimerManager timer = new GameObject("Timer").AddComponent<E301G2_TimerManager>();
			timer.handsOfClock = new GameObject("Hand");
			timer.handsOfClock.transform.parent = new GameObject("Clock").transform;
			timer.gamePlayTime = 12f;
			timer.textfield = new GameObject("TimeLabel").AddComponent<UILabel>();
			timer.axis = "z";
			timer.shakeSound = Scene.Sound("Shake");
			timer.controller = controller;
			E301G2_CheckItem number = new GameObject("Number1").AddComponent<E301G2_CheckItem>();
			number.checkItem = new GameObject[] { Scene.Box("Box", new Vector3(2, 0, 10), number.transform) };
			number.checkItem[0].tag = "CollisionBox";
			number.successEffect = Scene.Objs("Effect", 1);
			Scene.Box("Board", new Vector3(-2, 0, 10), new GameObject("Background").transform);
			E301G2_ControllerGame game = controller.AddComponent<E301G2_ControllerGame>();
			game.cam = cam;
			game.actionItemPlayer = player.gameObject;
			game.timerSystem = timer.gameObject;
			game.effectFail = Scene.Obj("FailEff", false);
			game.gameSuccessCount = 2;
			EngineLoop.RunFrames(2);
			Assert.False(player.startActionItem.activeSelf);
			Assert.Equal("0:12", timer.textfield.text);

			controller.SendMessage("ActionStart");
			Scene.Tap(cam, GameObject.Find("Board"), 3);
			Assert.NotNull(GameObject.Find("FailEff(Clone)"));
			Scene.Tap(cam, number.checkItem[0], 3);
			Assert.False(player.successActionItem.activeSelf);
			Assert.True(number.successEffect[0].activeSelf);
			Assert.False(number.checkItem[0].collider.enabled);

			EngineLoop.Run(11f);
			Assert.Equal(Color.red, timer.textfield.color);
			Assert.True(player.endActionItem.activeSelf);
			EngineLoop.Run(3f);
			Assert.False(player.endActionItem.activeSelf);
		}
	}
}
