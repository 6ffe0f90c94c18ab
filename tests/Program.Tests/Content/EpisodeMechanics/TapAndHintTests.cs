using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>Tap-a-target triggers and idle hints.</summary>
	[Collection("engine")]
	public class TapAndHintTests : EngineTest
	{
		[Fact]
		public void TappingTheWaitedObjectHidesItAndPlaysTheSuccessItemWhileIdlenessPlaysTheWaitItem()
		{
			GameObject balloon = Scene.Box("Balloon", new Vector3(2f, 0f, 0f));
			GameObject hintTarget = new GameObject("HintTarget");
			GameObject successTarget = new GameObject("SuccessTarget");
			WaitTouchController wait = new GameObject("WaitTouch").AddComponent<WaitTouchController>();
			wait.cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			wait.waitTouch = balloon;
			wait.waitDelayTime = 5f;
			wait.waitActionItem = Scene.Hider("WaitItem", 0f, hintTarget);
			wait.successActionItem = Scene.Hider("SuccessItem", 0f, successTarget);
			EngineLoop.Run(0.5f);
			Assert.False(hintTarget.activeSelf);
			hintTarget.SetActive(true);

			Scene.Tap(balloon);
			EngineLoop.RunFrames(1);
			Assert.False(balloon.activeSelf);
			Assert.False(successTarget.activeSelf);
			EngineLoop.Run(4.5f);
			Assert.True(hintTarget.activeSelf);
			EngineLoop.Run(1f);
			Assert.False(hintTarget.activeSelf);
		}

		[Fact]
		public void WaitingDialogsComeInTurnEveryWaitTimeUntilStopped()
		{
			GameObject[] dialogs = { new GameObject("Wait0"), new GameObject("Wait1") };
			foreach (GameObject d in dialogs)
				d.SetActive(false);
			WaitingMessage waiting = new GameObject("Waiting").AddComponent<WaitingMessage>();
			waiting.dialog = dialogs;
			waiting.isRandom = false;
			waiting.waitTime = 2f;
			EngineLoop.RunFrames(1);

			waiting.SendMessage("WaitingStart");
			EngineLoop.Run(2.1f);
			Assert.True(dialogs[0].activeSelf);
			Assert.False(dialogs[1].activeSelf);
			EngineLoop.Run(2f);
			Assert.True(dialogs[1].activeSelf);

			dialogs[0].SetActive(false);
			waiting.SendMessage("WaitingStop");
			EngineLoop.Run(3f);
			Assert.False(dialogs[0].activeSelf);
		}

		[Fact]
		public void TappingOutsideTheExcludedObjectsOnAPhonePlaysTheSuccessItem()
		{
			Camera cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			GameObject gingerbread = Scene.Box("Gingerbread", new Vector3(2f, 0f, 0f));
			GameObject successTarget = new GameObject("SuccessTarget");
			Touch_not_collider_area_129_C2 area = new GameObject("TouchArea").AddComponent<Touch_not_collider_area_129_C2>();
			area.cam = cam;
			area.otherCollider = new GameObject[] { gingerbread };
			area.successActionItem = Scene.Hider("SuccessItem", 0f, successTarget);
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, gingerbread);
			Assert.True(successTarget.activeSelf);
			Scene.Tap(cam, Scene.At(-2f, 0f));
			EngineLoop.RunFrames(1);
			Assert.False(successTarget.activeSelf);
		}

		[Fact]
		public void AWaitingMessageThatStartsByItselfShowsOneDialogPerWaitTime()
		{
			GameObject[] dialogs = { Scene.Obj("Wait0", false), Scene.Obj("Wait1", false) };
			GameObject go = Scene.Obj("Waiting", false);
			WaitingMessage waiting = go.AddComponent<WaitingMessage>();
			waiting.dialog = dialogs;
			waiting.isRandom = false;
			waiting.autoStart = true;
			waiting.waitTime = 2f;

			go.SetActive(true);
			EngineLoop.Run(2.1f);
			Assert.True(dialogs[0].activeSelf);
			Assert.False(dialogs[1].activeSelf);
		}

		[Fact]
		public void AnAutoPlayInReplayModePlaysTheSuccessItemOnceItsDelayIsOver()
		{
			GameObject cheer = new GameObject("Cheer");
			OnClickCheck tapper = new GameObject("TapCheck").AddComponent<OnClickCheck>();
			tapper.cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			tapper.myCollider = Scene.Box("Target", new Vector3(2f, 0f, 0f));
			tapper.successActionItem = Scene.Hider("SuccessItem", 0.5f, cheer);
			tapper.dialog = Scene.Obj("Hint", false);
			tapper.autoPlay = true;
			tapper.replayMode = true;
			tapper.delayTime = 0.2f;

			EngineLoop.Run(1.5f);
			Assert.False(cheer.activeSelf);
		}
	}
}
