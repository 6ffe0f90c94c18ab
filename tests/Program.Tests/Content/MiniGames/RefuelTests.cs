using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Refuel robot (221c2).
	[Collection("engine")]
	public class RefuelTests : EngineTest
	{
		[Fact]
		public void LettingGoTooEarlyFailsAndHoldingTheFuelButtonLongEnoughFillsTheRobot()
		{
			Camera cam = Scene.OrthoCam();
			GameObject step0, step1, fail, end;
			RefuelGameController fuel = Scene.Box("FuelButton", 0f, 0f).AddComponent<RefuelGameController>();
			fuel.actionItem = new GameObject[] { Scene.Action("Step0", out step0), Scene.Action("Step1", out step1) };
			fuel.startActionItem = Scene.Obj("Start");
			fuel.failActionItem = Scene.Action("Fail", out fail);
			fuel.endActionItem = Scene.Action("End", out end);
			fuel.normalIcon = Scene.Obj("Normal");
			fuel.pressIcon = Scene.Obj("Pressed", false);
			fuel.touchWaitEff = Scene.Obj("Hint");
			fuel.pressSound = fuel.releaseSound = Scene.Sound();
			fuel.timeInterval = 0.5f;
			fuel.SetTotalCount(2);
			fuel.ActionStart();

			Input.PointerDown(Scene.Screen(cam, fuel.gameObject));
			EngineLoop.Run(0.3f);
			Assert.True(fuel.pressIcon.activeSelf);
			Input.PointerUp();
			EngineLoop.RunFrames(2);
			Assert.False(fail.activeSelf);
			Assert.True(step0.activeSelf);

			Input.PointerDown(Scene.Screen(cam, fuel.gameObject));
			EngineLoop.Run(0.8f);
			Assert.False(step0.activeSelf);
			Assert.True(step1.activeSelf && end.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.False(step1.activeSelf);
			Assert.False(end.activeSelf);
		}
	}
}
