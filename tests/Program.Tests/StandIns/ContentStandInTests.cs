using System;
using System.IO;
using Program.Tests.Content;
using UnityEngine;
using Xunit;

namespace Program.Tests.StandIns
{
	using Server = Program.Tests.PlatformFlows.StartUp.Server;

	/// <summary>Episode games through the engine and plug-in stand-ins: coroutine arguments widened,
	/// cloned tweens, OnGUI buttons and the webcam.</summary>
	[Collection("engine")]
	public class ContentStandInTests : EngineTest
	{
		// The fourth right bee starts the ending with an int for the coroutine's float delay.
		[Fact]
		public void AfterTheFourthRightBeeTheBeesGameShowsItsEndingDialog()
		{
			Camera cam = Scene.OrthoCam();
			BeeGameController game = new GameObject("Game").AddComponent<BeeGameController>();
			game.targetCamera = cam;
			game.hives = new Hive[4];
			Bee[] bees = new Bee[4];
			for (int i = 0; i < 4; i++)
			{
				string letter = "ABCD".Substring(i, 1);
				game.hives[i] = Content.MiniGames.BeesIntoHivesTests.MakeHive(letter, i * 3f - 4.5f);
				Bee bee = bees[i] = Scene.Box("Bee" + letter, i * 3f - 4.5f, -3f).AddComponent<Bee>();
				bee.myChar = letter;
				bee.touchDialog = bee.dialog = bee.rightDialog = bee.Eff_Bee_Moving = Scene.Obj("BeeTalk" + letter, false);
				bee.endMovePos = Scene.At(0f, 6f).transform;
				Scene.Box("bee_sellpot", i * 3f - 4.5f, -3.8f, null, bee.gameObject);
			}
			game.startDialog = Scene.Obj("StartDialog", false);
			game.endingDialog = Scene.Obj("EndingDialog", false);
			game.missDialog = Scene.Obj("Miss", false);
			game.GuideTouch = game.Eff_touch = Scene.Obj("Guide", false);
			game.snd_touch = game.snd_dragStart = game.snd_dragIng = game.snd_dragEnd = game.snd_Right = game.snd_Fail = Scene.Sound();
			EngineLoop.RunFrames(1);

			for (int i = 0; i < 4; i++)
			{
				Scene.Drag(cam, bees[i].gameObject, game.hives[i].gameObject);
				EngineLoop.Run(1f);
			}
			Assert.False(game.endingDialog.activeSelf);
			EngineLoop.Run(1.2f);
			Assert.True(game.endingDialog.activeSelf);
		}

		// A note is cloned while its entrance tween runs; the copy moves by its own tween alone.
		[Fact]
		public void ANoteClonedWhileTweeningMovesByItsOwnTweenAlone()
		{
			PlayerPrefs.SetString("epS201C3_Choice_Music", "flute");
			PlaySceneGameMng game = new GameObject("Game").AddComponent<PlaySceneGameMng>();
			GameObject note = Scene.Obj("Note");
			game.note = new GameObject[] { note, note, note };
			game.flute_MusicSource = Scene.Obj("Flute", false);
			EngineLoop.RunFrames(1);
			game.SoundPlayStart();

			Assert.True(Scene.RunUntil(() => GameObject.Find("Note(Clone)") != null));
			GameObject cloned = GameObject.Find("Note(Clone)");
			EngineLoop.Run(0.5f);
			Assert.Single(cloned.GetComponents<iTween>());
			Assert.Equal(-99.2f, cloned.transform.position.y, 1);
		}

		// The DLC button answers a tap inside its rect (GUI y runs down the screen) and starts the download.
		[Fact]
		public void ATapOnTheDlcButtonStartsTheEpisodeDownload()
		{
			using (Server server = new Server((path, form) => null))
			{
				new GameObject("DLC").AddComponent<Controller_StartDLC>();
				Input.Tap(new Vector2(300f, Screen.height - 450f));
				EngineLoop.RunFrames(3);
				Assert.Empty(server.Paths);

				Input.Tap(new Vector2(300f, Screen.height - 350f));
				EngineLoop.RunFrames(3);
				Assert.Equal(new[] { "/AssetBundles/episode123_iPhone.unity3d" }, server.Paths.ToArray());
			}
		}

		// With a picture for the camera, the mirror shows the camera's frames in the picture's size.
		[Fact]
		public void TheWebcamMirrorShowsThePictureTheCameraDelivers()
		{
			Texture2D picture = new Texture2D(40, 30);
			picture.SetPixel(39, 0, Color.red);
			string file = Path.Combine(Application.temporaryCachePath, "webcam.png");
			Directory.CreateDirectory(Application.temporaryCachePath);
			File.WriteAllBytes(file, picture.EncodeToPNG());
			Environment.SetEnvironmentVariable("UNITY_WEBCAM_IMAGE", file);
			try
			{
				GameObject display = new GameObject("Display");
				display.AddComponent<MeshRenderer>();
				display.transform.localScale = new Vector3(4f, 3f, 1f);
				GameObject go = new GameObject("WebCam");
				go.SetActive(false);
				WebCameraObj_V_02 cam = go.AddComponent<WebCameraObj_V_02>();
				cam.DisplayTexture = display;
				go.SetActive(true);
				EngineLoop.RunFrames(3);

				Texture shown = display.renderer.material.mainTexture;
				Assert.IsType<WebCamTexture>(shown);
				Assert.Equal(40, shown.width);
				Assert.Equal(30, shown.height);
				Assert.Equal(Color.red, cam.GetCameraTexture().GetPixel(0, 0));	// mirrored
			}
			finally
			{
				Environment.SetEnvironmentVariable("UNITY_WEBCAM_IMAGE", null);
			}
		}
	}
}
