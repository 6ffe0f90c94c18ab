using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Star runner with jumps and crashes (e211 W3).
	[Collection("engine")]
	public class StarRunnerTests : EngineTest
	{
		[Fact]
		public void DraggingThePlayerUpIntoTheStarsLaneBreaksTheOncomingStar()
		{
			Camera cam = Scene.Cam(Vector3.zero);
			GameObject lane = Scene.Box("TouchLane", new Vector3(0, 0, 20));
			lane.transform.localScale = new Vector3(40, 40, 1);
			lane.tag = "TouchAble";
			GameObject player = Scene.Box("Player", new Vector3(0, 0, 10));
			player.GetComponent<BoxCollider>().isTrigger = true;
			player.AddComponent<Rigidbody>().isKinematic = true;
			GameObject stars = new GameObject("StarControllBox");
			e211_W3_StarControllBox starBox = stars.AddComponent<e211_W3_StarControllBox>();
			starBox.PositionObjs = new GameObject[4];
			for (int i = 0; i < 4; i++)
				starBox.PositionObjs[i] = Scene.Point("Lane" + i, new Vector3(8, 3, 10)).gameObject;
			GameObject star = Scene.Box("Star", Vector3.zero);
			star.tag = "UFO";
			star.AddComponent<e211_W3_StarObj>();
			star.SetActive(false);
			starBox.CreateObjs = new[] { star };
			starBox.Eff_Crashs = new[] { Scene.Obj("Sparkle", false) };
			starBox.BusBlockObjs = new GameObject[0];
			starBox.vDirection = Vector3.left;
			starBox.Speed = 4f;
			starBox.CreateGapTime = 5f;
			e211_W3_CrashCheckBox crash = player.AddComponent<e211_W3_CrashCheckBox>();
			crash.ControllerBox = stars;
			e211_W3_GameManager game = new GameObject("GameManager").AddComponent<e211_W3_GameManager>();
			game.PlayerObj = player;
			game.StarControllBox = stars;
			game.TouchHand = Scene.Obj("TouchHand", false);
			game.TouchCamera = cam;
			game.MoveSpeed = 5f;
			EngineLoop.RunFrames(1);
			game.GameStart();
			starBox.StartScroll();
			Assert.True(game.TouchHand.activeSelf);

			EngineLoop.Run(3f);	// the first star flies by above the player
			Assert.Equal(1, starBox.ScrollObjList.Count);
			Assert.Null(GameObject.Find("Sparkle(Clone)"));
			Input.PointerDown(Scene.Screen(cam, new Vector3(0, 3, 20)));
			EngineLoop.Run(1f);
			Assert.False(game.TouchHand.activeSelf);
			Assert.InRange(player.transform.position.y, 2.8f, 3.1f);
			Scene.RunUntil(() => starBox.ScrollObjList.Count == 2);
			GameObject second = starBox.ScrollObjList[1];
			Scene.RunUntil(() => second == null, 3f);
			Assert.True(second == null);	// the star broke on the player and is gone
			Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
			Assert.Single(starBox.ScrollObjList);
		}
	}
}
