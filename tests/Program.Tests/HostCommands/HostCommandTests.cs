using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Program.Tests.Backend;
using Program.Tests.Content;
using TapjoyUnity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.HostCommands
{
	/// <summary>Games and platform parts played through the Host's commands as a user plays them.</summary>
	[Collection("engine")]
	public class HostCommandTests : ContentTest, IDisposable
	{
		static readonly FieldInfo[] Service = typeof(OBBEVOServiceClient).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		readonly object[] service = Service.Select(f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)).ToArray();

		/// <summary>The splash's version check keeps the service data (bundle address, levels in service) in statics: the next
		/// tests get them as they were.</summary>
		void IDisposable.Dispose()
		{
			EngineLoop.SceneLoader = null;
			for (int i = 0; i < Service.Length; i++)
				if (!Service[i].IsLiteral && !Service[i].IsInitOnly)
					Service[i].SetValue(null, service[i]);
			Dispose();
		}

		/// <summary>The painter on a camera, over a white 64x64 plane (PainterTests), and a stroke dragged across it
		/// with down, move and up from (-x, 0) to (x, 0); returns the plane.</summary>
		static GameObject PaintStroke(float x)
		{
			Texture2D baseTex;
			GameObject plane = Content.MiniGames.PainterTests.PaintPlane(Scene.OrthoCam(), out baseTex);
			Scene.At(-x, 0f).name = "From";
			Scene.At(x, 0f).name = "To";
			Host.Command("down From");
			Host.Command("move To 0.5");
			Host.Command("up");
			return plane;
		}

		/// <summary>Loads the splash scene as the Host builds it, against the backend stand-in, and lets it run.</summary>
		static void Splash()
		{
			RunningServer.Use();
			EngineLoop.SceneLoader = Host.BuildScene;
			Application.LoadLevel("OBBEVO_SplashScene");
			EngineLoop.Run(3f);
		}

		[Fact]
		public void AStrokeDraggedWithDownMoveUpPaintsAlongItsWay()
		{
			GameObject plane = PaintStroke(2f);
			Texture2D shown = (Texture2D)plane.renderer.material.mainTexture;
			Assert.Equal(Color.blue, shown.GetPixel(20, 32));
			Assert.Equal(Color.blue, shown.GetPixel(32, 32));
			Assert.Equal(Color.blue, shown.GetPixel(44, 32));
			Assert.Equal(Color.white, shown.GetPixel(32, 44));
		}

		[Fact]
		public void ACutsceneOfTwoNotesMadeWithSetPlaysBothSteps()
		{
			GameObject a = Scene.Obj("ActorA"), b = Scene.Obj("ActorB");
			Host.Command("new Cutscene CutsceneMgr");
			Host.Command("active Cutscene false");
			Host.Command("set Cutscene CutsceneMgr.notes.0.Step.action SetActive");
			Host.Command("set Cutscene CutsceneMgr.notes.0.Step.target @ActorA");
			Host.Command("set Cutscene CutsceneMgr.notes.0.Step.flag false");
			Host.Command("set Cutscene CutsceneMgr.notes.1.Time 1");
			Host.Command("set Cutscene CutsceneMgr.notes.1.Step.action SetActive");
			Host.Command("set Cutscene CutsceneMgr.notes.1.Step.target @ActorB");
			Host.Command("set Cutscene CutsceneMgr.notes.1.Step.flag false");
			Host.Command("active Cutscene true");
			EngineLoop.Run(0.5f);
			Assert.False(a.activeSelf);
			Assert.True(b.activeSelf);
			EngineLoop.Run(1f);
			Assert.False(b.activeSelf);
		}

		[Fact]
		public void AnUnsetCheckItemIsNullSoTheTapCheckerChecksItsOwnObject()
		{
			Scene.OrthoCam();
			GameObject marker;
			Scene.Action("Action", out marker);
			new GameObject("Game").AddComponent<Controller_step_touch_game>().startActionItem = marker;
			Host.Command("new Star ClickCheckItem,BoxCollider");
			Host.Command("set Star ClickCheckItem.clickActionItem @Action");
			Host.Command("set Star ClickCheckItem.controller_game @Game");
			Host.Command("down Star");
			Host.Command("up");
			Assert.False(marker.activeSelf);
			Assert.Equal(0, GameObject.Find("Star").transform.childCount);
		}

		[Fact]
		public void OneTouchHeldAndMovedOverTheTapCheckerCountsOnce()
		{
			Scene.OrthoCam();
			GameObject stepMarker, clickMarker;
			Controller_step_touch_game game = new GameObject("Game").AddComponent<Controller_step_touch_game>();
			game.count_checkItem_steps = new int[] { 2 };
			game.successActionItem = new GameObject[] { Scene.Action("Step0", out stepMarker) };
			game.startActionItem = game.endActionItem = new GameObject("Marks");
			game.SendMessage("CountStart");
			Scene.Action("Action", out clickMarker);
			Scene.At(0.3f, 0f).name = "Near";
			Host.Command("new Star ClickCheckItem,BoxCollider");
			Host.Command("set Star ClickCheckItem.clickActionItem @Action");
			Host.Command("set Star ClickCheckItem.controller_game @Game");
			Host.Command("down Star");
			Host.Command("move Near");
			Host.Command("up");
			Assert.False(clickMarker.activeSelf);
			Assert.True(stepMarker.activeSelf);
		}

		[Fact]
		public void ASecondSplashLoadKeepsOneSetOfManagersAndThrowsNothing()
		{
			int exceptions = 0;
			Application.LogCallback count = (text, stack, type) => { if (type == LogType.Exception) exceptions++; };
			Application.logMessageReceived += count;
			try
			{
				Splash();
				Splash();
			}
			finally
			{
				Application.logMessageReceived -= count;
			}
			Assert.Single(Object.FindObjectsOfType<AccountManager>());
			Assert.Single(Object.FindObjectsOfType<PritevioPlatform>());
			Assert.Equal(0, exceptions);
		}

		[Fact]
		public void ScreenShowsTheHivesBuzzAndTheActorsWave()
		{
			Hive hive = Scene.Box("Hive", 0f, 0f).AddComponent<Hive>();
			hive.waitTime = 100f;
			hive.snd_action = hive.gameObject.AddComponent<AudioSource>();
			hive.snd_action.clip = Resources.Load<AudioClip>("Sound/Buzz");
			GameObject actor = new GameObject("Actor");
			actor.AddComponent<Animator>();
			actor.AddComponent<ActorChar>().UniqueAction("Wave", 1);
			hive.playReactionSound();
			StringWriter output = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(output);
			try
			{
				Host.Command("screen Hive", false);
				Host.Command("screen Actor", false);
			}
			finally
			{
				System.Console.SetOut(console);
			}
			Assert.Contains("Hive [BoxCollider, Hive, AudioSource] (sound Buzz)", output.ToString());
			Assert.Contains("Actor [Animator, ActorChar] (anim Layer 1.Wave)", output.ToString());
		}

		[Fact]
		public void PngWritesThePaintedTexture()
		{
			PaintStroke(1f);
			string file = Path.Combine(Application.persistentDataPath, "painted.png");
			Host.Command("png PaintPlane " + file);
			Texture2D saved = new Texture2D(2, 2);
			Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
			Assert.Equal(Color.blue, saved.GetPixel(32, 32));
			Assert.Equal(Color.white, saved.GetPixel(8, 8));
		}

		[Fact]
		public void TapjoyLogsAStartUpEventOnceConnected()
		{
			Tapjoy.TrackedEvents.Clear();
			Splash();
			Assert.Contains("event Service Flow / Version Check Start /  /  / 0", Tapjoy.TrackedEvents);
		}
	}
}
