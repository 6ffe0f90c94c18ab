using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Airplane through obstacles (e211 W2 game 3).
	[Collection("engine")]
	public class AirplaneTests : EngineTest
	{
		static GameObject Item(string name, bool balloon, Transform parent)
		{
			GameObject go = Scene.Box(name, Vector3.zero, parent);
			go.tag = "MiniGameItem";
			e211_w2_game3_ObjectCon con = go.AddComponent<e211_w2_game3_ObjectCon>();
			con.isObject = balloon;
			con.ui_null = new GameObject(name + "Empty");
			con.ui_color = Scene.Obj(name + "Coloured", false);
			con.obstacleSound = new GameObject(name + "Sound");
			con.tweenForAirplane = 0f;
			return go;
		}

		[Fact]
		public void ThePlaneDraggedHighStaysUnderTheTopAndFlyingThroughEightBalloonsEndsTheGame()
		{
			Camera cam = Scene.Cam(Vector3.zero);
			GameObject plane = Scene.Box("AirPlane", new Vector3(-3, 0, 10));
			plane.tag = "CollisionBox";
			plane.GetComponent<BoxCollider>().isTrigger = true;
			plane.AddComponent<Rigidbody>().isKinematic = true;
			GameObject items = new GameObject("Items");
			GameObject obstacle = Item("Cloud", false, items.transform);
			for (int i = 0; i < 8; i++)
				Item("Balloon" + i, true, items.transform);
			e211_w2_game3_Controller game = new GameObject("Game").AddComponent<e211_w2_game3_Controller>();
			e211_w2_game3_ObstacleCreator creator = new GameObject("Creator").AddComponent<e211_w2_game3_ObstacleCreator>();
			creator.createDistance = 3f;
			creator.parent_creatorObj = items;
			creator.trans_createPos = Scene.Point("CreatePos", new Vector3(3, 0, 10));
			creator.cam = cam;
			creator.gab = 1f;
			creator.plane = plane;
			creator.obstacles = new GameObject[0];
			e211_w2_game3_AirPlaneCon con = plane.AddComponent<e211_w2_game3_AirPlaneCon>();
			con.gameCon = game.gameObject;
			con.cam = cam;
			con.speed = 8f;
			con.trans_startPos = Scene.Point("PlaneStart", Vector3.zero);
			con.wall = new GameObject[6];
			for (int i = 0; i < 6; i++)
				con.wall[i] = Scene.Point("Wall" + i, new Vector3(1000, 0, 10)).gameObject;
			con.wallGroup = new[] { new GameObject("WallGroup0"), new GameObject("WallGroup1") };
			game.cam = cam;
			game.airPlane = plane;
			game.obstacleCreator = creator;
			game.guide = Scene.Obj("Guide", false);
			game.touchSound = new GameObject("TouchSound");
			game.successActionItem = new GameObject("Success");
			game.failActionItem = Scene.Reactor("Fail");
			game.endActionItem = Scene.Reactor("End");
			game.eff_success = Scene.Obj("SuccessEff", false);
			game.eff_fail = Scene.Obj("FailEff", false);
			game.waitDelayTime = 100f;
			game.waitMapTime = 0.5f;
			EngineLoop.RunFrames(1);
			game.SendMessage("ActionStart");
			game.SendMessage("MoveStart");	// the start scene's step
			Assert.True(game.guide.activeSelf);

			Input.PointerDown(Scene.Screen(cam, plane.transform.position));
			EngineLoop.RunFrames(2);
			Input.PointerMove(Scene.Screen(cam, plane.transform.position + new Vector3(0, 3, 0)));
			EngineLoop.RunFrames(2);
			Assert.False(game.guide.activeSelf);
			Assert.Equal(2.0f, plane.transform.position.y, 3);	// held below the top
			Input.PointerMove(Scene.Screen(cam, new Vector3(plane.transform.position.x, 0, 10)));
			Input.PointerUp();
			EngineLoop.RunFrames(3);
			Assert.Equal(0f, plane.transform.position.y, 1);

			Scene.RunUntil(() => !game.endActionItem.activeSelf, 12f);
			EngineLoop.Run(1f);
			Assert.False(game.failActionItem.activeSelf);	// the cloud was hit on the way
			Assert.False(game.eff_fail.activeSelf);	// and the plane flew on
			Assert.True(obstacle.activeSelf);
			Assert.False(game.endActionItem.activeSelf);
			foreach (Transform balloon in items.transform)
				if (balloon.gameObject != obstacle)
					Assert.True(balloon.GetComponent<e211_w2_game3_ObjectCon>().ui_color.activeSelf);
		}
	}
}
