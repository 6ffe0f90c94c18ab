using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Wipe-to-reveal and brush games (e111 W1-W3).
	[Collection("engine")]
	public class WipeToRevealTests : EngineTest
	{
		/// <summary>The wipe game with its sponge under the main camera and its hidden spots seen by a check camera at x 100.</summary>
		static e111w2_Game1_GameController Game(out Camera cam, out GameObject sponge, out GameObject marker, params GameObject[] spots)
		{
			cam = Scene.OrthoCam();
			sponge = Scene.Box("Sponge", 0f, 0f, "MiniGameItem");
			sponge.transform.localScale = new Vector3(6f, 1f, 1f);
			e111w2_Game1_GameController game = new GameObject("Game").AddComponent<e111w2_Game1_GameController>();
			game.cam = cam;
			game.checkCam = Scene.OrthoCam(100f, 0f, "Untagged");
			game.col = spots;
			game.endActionItem = Scene.Action("End", out marker);
			game.touchSound = game.dragSound = game.guide = game.touchEff = Scene.Obj("Fx");
			game.waitDelayTime = 10f;
			return game;
		}

		[Fact]
		public void RubbingTheSpongeOverEveryHiddenSpotPaintsItAndPlaysTheEndAction()
		{
			Camera cam;
			GameObject sponge, marker;
			GameObject[] spots = { Scene.Box("SpotL", 98f, 0f), Scene.Box("SpotC", 100f, 0f), Scene.Box("SpotR", 102f, 0f) };
			e111w2_Game1_GameController game = Game(out cam, out sponge, out marker, spots);
			sponge.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
			e111w2_Game1_Painter painter = sponge.AddComponent<e111w2_Game1_Painter>();
			Texture2D picture = new Texture2D(8, 8);
			painter.baseTexture_Tex = picture;
			painter.brushTexture = new Texture2D(2, 2);
			painter.brushTexture.SetPixels(new Color[] { Color.white, Color.white, Color.white, Color.white });
			painter.brushOpacity = 1f;
			painter.colour = Color.red;
			painter.camera = cam;
			EngineLoop.RunFrames(1);
			game.SendMessage("ActionStart");

			Scene.Drag(cam, sponge, Scene.At(-2f, 0f), Scene.At(2f, 0f), sponge);

			Assert.All(spots, s => Assert.False(s.activeSelf));
			Assert.False(sponge.activeSelf);
			Assert.False(marker.activeSelf);
			Texture2D painted = (Texture2D)sponge.renderer.sharedMaterial.mainTexture;
			Assert.NotSame(picture, painted);
			Assert.Equal(Color.red, painted.GetPixel(1, 4));
			Assert.Equal(0f, picture.GetPixel(4, 4).a);
		}

		[Fact]
		public void RubbingTheSpotsAndTheEyesPlaysTheEndAction()
		{
			Camera cam;
			GameObject sponge, marker;
			e111w2_Game1_GameController game = Game(out cam, out sponge, out marker, Scene.Box("SpotL", 98f, 0f), Scene.Box("SpotR", 102f, 0f));
			GameObject eye = Scene.Box("Eye", 100f, 0f);
			game.bEyes = true;
			game.col_e = new GameObject[] { eye };
			game.guide2 = Scene.Obj("Fx");
			EngineLoop.RunFrames(1);
			game.SendMessage("ActionStart");

			Scene.Drag(cam, sponge, Scene.At(-2f, 0f), Scene.At(2f, 0f));

			Assert.False(eye.activeSelf);
			Assert.False(marker.activeSelf);
		}
	}
}
