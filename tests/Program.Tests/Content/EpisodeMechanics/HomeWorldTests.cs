using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The home world, where taps on collection objects play their cutscenes.</summary>
	[Collection("engine")]
	public class HomeWorldTests : EngineTest
	{
		static GameObject Cutscene(string name, float beats)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<CutsceneMgr>().endTime = beats;
			return go;
		}

		[Fact]
		public void TappingACollectionPlaysItsCutsceneAndOthersWaitUntilItHasEnded()
		{
			Controller_HomeWorld home = new GameObject("HomeWorld").AddComponent<Controller_HomeWorld>();
			home.cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			home.sound_ButtionClick = home.gameObject.AddComponent<AudioSource>();
			GameObject doll = Scene.Box("Doll", new Vector3(-2f, 0f, 0f)), ball = Scene.Box("Ball", new Vector3(2f, 0f, 0f));
			home.btn_Collections = new List<Transform> { doll.transform, ball.transform };
			home.cutscenes_Collection = new[] { Cutscene("DollScene", 2f), Cutscene("BallScene", 2f) };
			home.btn_GoToStar = Scene.Box("StarButton", new Vector3(0f, 3f, 0f)).transform;
			home.cutscene_ZoomInStar = Cutscene("ZoomInStar", 1f);
			EngineLoop.RunFrames(1);

			Scene.Tap(doll);
			Assert.True(home.cutscenes_Collection[0].activeSelf);
			Scene.Tap(ball);
			Assert.False(home.cutscenes_Collection[1].activeSelf);

			EngineLoop.Run(2.1f);
			Assert.False(home.cutscenes_Collection[0].activeSelf);
			Scene.Tap(ball);
			Assert.True(home.cutscenes_Collection[1].activeSelf);

			Scene.Tap(home.btn_GoToStar.gameObject);
			Assert.True(home.cutscene_ZoomInStar.activeSelf);
		}
	}
}
