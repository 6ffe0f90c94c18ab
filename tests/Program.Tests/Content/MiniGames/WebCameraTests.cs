using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Webcam mirror / photo. Without UNITY_WEBCAM_IMAGE there is no camera device (WebCamTexture.devices is
	// empty): the display shows the placeholder picture in its own shape.
	[Collection("engine")]
	public class WebCameraTests : EngineTest
	{
		[Fact]
		public void WithoutACameraTheDisplayShowsThePlaceholderCroppedToItsShape()
		{
			Texture2D picture = new Texture2D(8, 4);
			for (int x = 0; x < 8; x++)
				for (int y = 0; y < 4; y++)
					picture.SetPixel(x, y, new Color(x / 8f, y / 4f, 0, 1));
			picture.Apply();
			GameObject dummy = new GameObject("Dummy");
			dummy.AddComponent<MeshRenderer>().material.mainTexture = picture;
			GameObject display = new GameObject("Display");
			display.AddComponent<MeshRenderer>();
			GameObject go = new GameObject("WebCam");
			go.SetActive(false);
			WebCameraObj cam = go.AddComponent<WebCameraObj>();
			cam.DisplayTexture = display;
			cam.DumyImg = dummy;

			go.SetActive(true);
			EngineLoop.RunFrames(1);

			Texture2D shown = (Texture2D)display.renderer.material.mainTexture;
			Assert.Equal(4, shown.width);	// a square display takes the middle square of the 8x4 picture
			Assert.Equal(4, shown.height);
			Assert.Equal(picture.GetPixel(2, 1), shown.GetPixel(0, 1));
			Assert.Equal(picture.GetPixel(5, 3), shown.GetPixel(3, 3));
			Assert.Equal(0, cam.GetSnapShot().width);	// no photo without a camera
		}
	}
}
