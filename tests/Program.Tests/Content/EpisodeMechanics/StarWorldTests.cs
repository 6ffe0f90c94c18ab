using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The star world, where stars follow a finger on the sky and the edges pan the camera.</summary>
	[Collection("engine")]
	public class StarWorldTests : EngineTest
	{
		[Fact]
		public void HoldingAFingerOnTheSkyDrawsTheStarsToItAndTappingTheRightEdgePansTheCamera()
		{
			Controller_StarWorld world = new GameObject("StarWorld").AddComponent<Controller_StarWorld>();
			world.cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			GameObject sky = Scene.Box("Sky", new Vector3(0f, 0f, 5f));
			sky.transform.localScale = new Vector3(30f, 30f, 0.1f);
			world.plane_Background = sky.transform;
			world.checkBox_Right = Scene.Box("RightEdge", new Vector3(4f, 0f, 0f)).transform;
			GameObject star = new GameObject("Star");
			star.transform.position = new Vector3(-3f, 2f, -3f);
			world.stars = new List<GameObject> { star };
			world.sound_Star = world.gameObject.AddComponent<AudioSource>();
			world.preUfo = new GameObject("UfoTemplate").transform;
			EngineLoop.RunFrames(1);

			Vector3 finger = world.cam.WorldToScreenPoint(new Vector3(0f, 0f, 5f));
			Input.PointerDown(finger);
			EngineLoop.Run(1.5f);
			Assert.True(Vector3.Distance(star.transform.position, new Vector3(0f, 0f, -3f)) < 2.5f);
			Input.PointerUp();
			EngineLoop.RunFrames(2);

			Scene.Tap(world.checkBox_Right.gameObject);
			EngineLoop.Run(1f);
			Assert.True(world.cam.transform.position == new Vector3(1f, 0f, -10f));
		}
	}
}
