using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Finger painting into Texture2D pixels (painter, Drawing).
	[Collection("engine")]
	public class PainterTests : ContentTest
	{
		static GameObject At(float x, float y)
		{
			GameObject go = new GameObject("Point");
			go.transform.position = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>The painter on the camera, over a white 64x64 plane of 8x8 units at z = 0; returns the plane.</summary>
		internal static GameObject PaintPlane(Camera cam, out Texture2D baseTex)
		{
			GameObject plane = new GameObject("PaintPlane");
			plane.transform.localScale = new Vector3(8f, 8f, 0.1f);
			plane.AddComponent<MeshCollider>();
			plane.AddComponent<MeshRenderer>();
			baseTex = new Texture2D(64, 64);
			baseTex.SetPixels(Enumerable.Repeat(Color.white, 64 * 64).ToArray());
			painter paint = cam.gameObject.AddComponent<painter>();
			paint.baseTex = baseTex;
			paint.obj_PaintPlane = plane;
			paint.obj_LinkPaintPlanes = new GameObject[0];
			paint.drawColors = new Color[] { Color.red, Color.blue };
			paint.brush = new BrushTool { width = 4f, hardness = 1f };
			paint.eraser = new EraserTool();
			paint.textures = new Texture2D[1];
			paint.bStart = true;
			EngineLoop.RunFrames(1);
			return plane;
		}

		[Fact]
		public void AFingerStrokePaintsThePixelsUnderItInThePickedColourAndNoOthers()
		{
			Camera cam = Scene.OrthoCam();
			Texture2D baseTex;
			GameObject plane = PaintPlane(cam, out baseTex);
			Texture2D shown = (Texture2D)plane.renderer.material.mainTexture;
			Assert.NotSame(baseTex, shown);

			// Across the middle of the plane: from pixel x 16 to 48 on row 32 of the 64x64 picture.
			Scene.DragSlowly(cam, At(-2f, 0f), At(-1f, 0f), At(1f, 0f), At(2f, 0f));
			Assert.Equal(Color.blue, shown.GetPixel(32, 32));
			Assert.Equal(Color.blue, shown.GetPixel(24, 33));
			Assert.Equal(Color.blue, shown.GetPixel(47, 31));
			Assert.Equal(Color.white, shown.GetPixel(32, 40));
			Assert.Equal(Color.white, shown.GetPixel(56, 32));
			Assert.Equal(Color.white, shown.GetPixel(8, 8));
			Assert.Equal(Color.white, baseTex.GetPixel(32, 32));
		}

		[Fact]
		public void AStrokeThatLeavesTheBackPictureGoesOnPaintingOnlyThePictureUnderTheFinger()
		{
			Camera cam = Scene.OrthoCam();
			Texture2D baseTex;
			GameObject back = PaintPlane(cam, out baseTex);
			cam.GetComponent<painter>().textures = new Texture2D[2];
			// A second picture in front, from x 0 to 8: it covers the right half of the back one and goes on past it.
			GameObject front = new GameObject("FrontPlane");
			front.transform.position = new Vector3(4f, 0f, -1f);
			front.transform.localScale = new Vector3(8f, 8f, 0.1f);
			front.AddComponent<MeshCollider>();
			Texture2D frontTex = new Texture2D(64, 64);
			frontTex.SetPixels(Enumerable.Repeat(Color.white, 64 * 64).ToArray());
			front.AddComponent<MeshRenderer>().material.mainTexture = frontTex;
			Texture2D backShown = (Texture2D)back.renderer.material.mainTexture;

			// From x 1, over both pictures, to x 6, over the front one alone (its pixel x 48).
			Scene.DragSlowly(cam, At(1f, 0f), At(6f, 0f));
			Assert.Equal(Color.blue, frontTex.GetPixel(48, 32));
			Assert.Equal(Color.white, backShown.GetPixel(48, 32));
		}
	}
}
