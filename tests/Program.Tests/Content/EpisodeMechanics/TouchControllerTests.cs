using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The touch controller that drags objects and reports hits and drops to its game controller.</summary>
	[Collection("engine")]
	public class TouchControllerTests : EngineTest
	{
		[Fact]
		public void ADraggedShellFollowsTheFingerAndGoesBackWhenDroppedOutsideTheClam()
		{
			Camera cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			GameObject shell = Scene.Box("Shell", new Vector3(-3f, 0f, 0f));
			shell.tag = "UFO";
			Card_lv1_Review_3rd_C1 card = shell.AddComponent<Card_lv1_Review_3rd_C1>();
			card.moveSpeed = 0.5f;
			card.SetBasePosition(shell.transform.position);
			GameController_DragShell_lv1_Review_3rd_C2 game = new GameObject("Game").AddComponent<GameController_DragShell_lv1_Review_3rd_C2>();
			game.clam = new GameObject("Clam");
			game.clam.AddComponent<Clam_lv1_Review_3rd_C1>();
			game.sound_Touch = new GameObject("TouchSound");
			game.sound_Touch.SetActive(false);
			game.dialog_Fail = new GameObject("FailDialog");
			game.dialog_Fail.SetActive(false);
			Touch_Controller_Multi touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
			touch.game_Controller = game.gameObject;
			touch.targetCamera = cam;
			EngineLoop.RunFrames(1);

			Input.PointerDown(cam.WorldToScreenPoint(shell.transform.position));
			EngineLoop.RunFrames(2);
			Assert.True(game.sound_Touch.activeSelf);
			Input.PointerMove(cam.WorldToScreenPoint(new Vector3(2f, 1f, 0f)));
			EngineLoop.RunFrames(2);
			Assert.True(Vector3.Distance(new Vector3(2f, 1f, 0f), shell.transform.position) < 0.01f);

			Input.PointerUp();
			EngineLoop.RunFrames(3);
			Assert.True(game.dialog_Fail.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.True(Vector3.Distance(new Vector3(-3f, 0f, 0f), shell.transform.position) < 0.01f);
		}
	}
}
