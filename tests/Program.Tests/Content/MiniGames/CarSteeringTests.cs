using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Car game, steering handle.
	[Collection("engine")]
	public class CarSteeringTests : EngineTest
	{
		static HandleControllManager Handle(out GameObject left, out GameObject centerLeft, out GameObject centerRight, out GameObject right)
		{
			HandleControllManager handle = Scene.Box("Handle", 0f, 0f).AddComponent<HandleControllManager>();
			handle.leftActionItem = Scene.Action("Left", out left);
			handle.centerLeftActionItem = Scene.Action("CenterLeft", out centerLeft);
			handle.centerRightActionItem = Scene.Action("CenterRight", out centerRight);
			handle.rightActionItem = Scene.Action("Right", out right);
			return handle;
		}

		[Fact]
		public void TiltingTheDeviceLeftSteersLeftAndTiltingBackRightReturnsToTheCentre()
		{
			GameObject left, centerLeft, centerRight, right;
			Handle(out left, out centerLeft, out centerRight, out right);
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
			HandleControllManager handle = Handle(out left, out centerLeft, out centerRight, out right);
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

		// The wash game wakes as a loaded scene does: the game item before the car area under it.
		[Fact]
		public void TheHoseHasToStayOnTheCarAreaForItsTimeAlsoWhenTheStepIsPlayedAgain()
		{
			Scene.Cam(new Vector3(0f, 0f, -10f));
			HoseStateManager.GetInstance().SetState(HoseStateManager.HOSE_SELECT);
			try
			{
				GameObject hose = Scene.Box("Hose", new Vector3(-5f, 0f, 0f));
				hose.AddComponent<Rigidbody>().useGravity = false;
				GameObject game = Scene.Obj("WashGame", false);
				CarGameSubItem item = game.AddComponent<CarGameSubItem>();
				GameObject area = Scene.Box("CarArea", 3f, 0f, null, game);
				area.GetComponent<BoxCollider>().isTrigger = true;
				GameCheckItem check = area.AddComponent<GameCheckItem>();
				check.collisionItem = hose;
				check.touchEffect = Scene.Obj("Bubbles");
				item.checkItems.Add(area);
				game.SetActive(true);

				for (int play = 0; play < 2; play++)
				{
					item.StartAction();
					EngineLoop.Run(0.2f);
					hose.transform.position = area.transform.position;
					EngineLoop.Run(1f);
					Assert.True(area.activeSelf);
					EngineLoop.Run(1.5f);
					Assert.False(area.activeSelf);
					hose.transform.position = new Vector3(-5f, 0f, 0f);
					EngineLoop.Run(0.2f);
				}
			}
			finally
			{
				HoseStateManager.GetInstance().QuitGamePlay();
			}
		}
	}
}
