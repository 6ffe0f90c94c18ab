using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// I-spy, the camera flies to each find (e205 W1).
	[Collection("engine")]
	public class ISpyTests : EngineTest
	{
		[Fact]
		public void TappingEachHiddenObjectFliesTheCameraToItAndTheLastFindPlaysTheEnding()
		{
			Camera cam = Scene.OrthoCam();
			GameObject ball = Scene.Box("Ball", -3f, 0f, "CollisionBox");
			GameObject brush = Scene.Box("Brush", 3f, 1f, "CollisionBox");
			Scene.Box("Wall", 0f, 0f).transform.position = new Vector3(0f, 0f, 5f);
			GameObject foundBall, foundBrush, ending;
			e205w1_IspyGameController game = new GameObject("Game").AddComponent<e205w1_IspyGameController>();
			CbActionItem_MoveObject fly = new GameObject("MoveCam").AddComponent<CbActionItem_MoveObject>();
			fly.obj_Move = cam.gameObject;
			fly.movingTime = 0.5f;
			game.actionItem_MoveCam = fly.gameObject;
			game.answerItems = new GameObject[] { ball, brush };
			game.actionItem_FindItem = new GameObject[] { Scene.Action("FoundBall", out foundBall), Scene.Action("FoundBrush", out foundBrush) };
			game.actionItem_Ending = Scene.Action("Ending", out ending);
			game.interactionItems = new GameObject[0];
			game.temp_CamPos = Scene.Obj("CamSpot");
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, ball);
			game.SendMessage("SetTargetCamera");
			EngineLoop.Run(1f);
			Assert.Equal(new Vector3(-3f, 0.7f, -2.5f), cam.transform.position);
			Assert.False(ball.collider.enabled);
			Assert.False(foundBall.activeSelf);
			Assert.True(ending.activeSelf);

			Scene.Tap(cam, brush);
			game.SendMessage("SetTargetCamera");
			EngineLoop.Run(1f);
			Assert.Equal(new Vector3(3f, 2.5f, -5f), cam.transform.position);
			Assert.False(foundBrush.activeSelf);
			Assert.False(ending.activeSelf);
		}
	}
}
