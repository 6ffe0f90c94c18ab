using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Jobs45to66
{
	// Job 55: car game, steering handle.
	[Collection("engine")]
	public class CarSteeringTests : EngineTest
	{
		[Fact]
		public void TiltingTheDeviceLeftSteersLeftAndTiltingBackRightReturnsToTheCentre()
		{
			GameObject left, centerLeft, centerRight, right;
			HandleControllManager handle = Scene.Box("Handle", 0f, 0f).AddComponent<HandleControllManager>();
			handle.leftActionItem = Scene.Action("Left", out left);
			handle.centerLeftActionItem = Scene.Action("CenterLeft", out centerLeft);
			handle.centerRightActionItem = Scene.Action("CenterRight", out centerRight);
			handle.rightActionItem = Scene.Action("Right", out right);
			EngineLoop.Run(1f);
			Assert.True(left.activeSelf && right.activeSelf);

			Input.SetAcceleration(new Vector3(-0.6f, 0f, 0f));
			EngineLoop.Run(0.6f);
			Assert.False(left.activeSelf);
			Assert.True(right.activeSelf && centerLeft.activeSelf && centerRight.activeSelf);

			Input.SetAcceleration(new Vector3(0.6f, 0f, 0f));
			EngineLoop.Run(0.6f);
			Assert.False(centerRight.activeSelf);
			Assert.True(right.activeSelf && centerLeft.activeSelf);
		}

		[Fact]
		public void AfterTiltingLeftDraggingTheHandleBackRightReturnsItToTheCentre()
		{
			GameObject left, centerLeft, centerRight, right;
			Camera cam = Scene.OrthoCam();
			HandleControllManager handle = Scene.Box("Handle", 0f, 0f).AddComponent<HandleControllManager>();
			handle.leftActionItem = Scene.Action("Left", out left);
			handle.centerLeftActionItem = Scene.Action("CenterLeft", out centerLeft);
			handle.centerRightActionItem = Scene.Action("CenterRight", out centerRight);
			handle.rightActionItem = Scene.Action("Right", out right);
			EngineLoop.Run(1f);
			Input.SetAcceleration(new Vector3(-0.6f, 0f, 0f));
			EngineLoop.Run(0.6f);
			Assert.False(left.activeSelf);
			Input.SetAcceleration(Vector3.zero);

			Vector2 start = Scene.Screen(cam, handle.gameObject);
			Input.PointerDown(start);
			EngineLoop.RunFrames(1);
			Input.PointerMove(start + new Vector2(60f, -60f));
			EngineLoop.Run(0.6f);
			Input.PointerUp();
			EngineLoop.RunFrames(2);
			Assert.False(centerRight.activeSelf);
			Assert.True(centerLeft.activeSelf && right.activeSelf);
		}
	}
}
