using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 C8 car on the alphabet road.
	[Collection("engine")]
	public class E301CarRoadTests : EngineTest
	{
		static E301C8_UIItem Letter(string name, bool right, Vector3 at)
		{
			GameObject go = Scene.Box(name, at);
			go.tag = "Player";
			go.collider.isTrigger = true;
			go.AddComponent<MeshRenderer>();
			E301C8_UIItem item = go.AddComponent<E301C8_UIItem>();
			item.bSuccess = right;
			return item;
		}

		[Fact]
		public void SteeringIntoTheShownLetterCollectsItAndAWrongLetterMakesTheCarBlink()
		{
			Camera cam = Scene.Cam();
			cam.transform.position = new Vector3(0, 0, -10);
			GameObject controller = new GameObject("Controller");
			GameObject road = new GameObject("Road");
			GameObject car = Scene.Box("Car", Vector3.zero, new GameObject("CarRoot").transform);
			car.collider.isTrigger = true;
			car.AddComponent<Rigidbody>().isKinematic = true;
			E301C8_TriggerChecker checker = car.AddComponent<E301C8_TriggerChecker>();
			checker.backgroundMag = road;
			checker.controller = controller;
			checker.gameItemCreator = new GameObject("Creator");
			E301C8_BackgroundManager roadMag = road.AddComponent<E301C8_BackgroundManager>();
			roadMag.background = new GameObject[] { new GameObject("Bg0"), new GameObject("Bg1") };
			roadMag.car = car;
			roadMag.carBoosterEffect = Scene.Obj("Booster", false);
			roadMag.carMoveXInterval = 2f;
			roadMag.carSpeed = 5f;
			roadMag.controller = controller;
			roadMag.carSideMoveSound = Scene.Sound("Side");
			E301C8_ActionItemPlayer player = new GameObject("ActionItemPlayer").AddComponent<E301C8_ActionItemPlayer>();
			player.successActionItem = Scene.Reactor("Success");
			player.failActionItem = Scene.Reactor("Fail");
			player.waitDelayTime = 100f;
			E301C8_ControllerGame game = controller.AddComponent<E301C8_ControllerGame>();
			game.cam = cam;
			game.button = new GameObject[] { Scene.Box("Left", new Vector3(-3, -5, 0)), Scene.Box("Right", new Vector3(3, -5, 0)) };
			foreach (GameObject b in game.button)
			{
				b.tag = "CollisionBox";
				b.AddComponent<MeshRenderer>();
			}
			game.backgroundMag = road;
			game.actionItemPlayer = player.gameObject;
			game.gameItemCreator = checker.gameItemCreator;
			game.touchEff = Scene.Obj("TouchEff", false);
			game.touchEffSound = roadMag.carSideMoveSound;
			E301C8_UIItem right = Letter("A", true, new Vector3(2, 0, 5));
			E301C8_UIItem wrong = Letter("Q", false, new Vector3(2, 0, 12));
			EngineLoop.RunFrames(1);

			road.SendMessage("ActionStart");
			controller.SendMessage("ActionStart");
			Scene.Tap(cam, game.button[1], 3);
			EngineLoop.Run(0.6f);
			Assert.Equal(2f, car.transform.position.x, 3);
			EngineLoop.Run(0.5f);
			Assert.False(player.successActionItem.activeSelf);
			Assert.Equal(5, right.gameObject.layer);

			EngineLoop.Run(1.3f);
			Assert.False(wrong.gameObject.activeSelf);
			Assert.False(player.failActionItem.activeSelf);
			Assert.True(roadMag.isBlinkMode());
			Assert.Equal(0f, car.transform.position.x, 3);
			EngineLoop.Run(2f);
			Assert.False(roadMag.isBlinkMode());
			Assert.True(car.transform.parent.gameObject.activeSelf);
		}
	}
}
