using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>SHGameBase's touch gate, scenes and wait timer, through the E301 C5 seek game.</summary>
	[Collection("engine")]
	public class SHGameBaseTests : EngineTest
	{
		static GameObject[] Hidden(string name, int n)
		{
			GameObject[] list = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				list[i] = new GameObject(name + i);
				list[i].SetActive(false);
			}
			return list;
		}

		[Fact]
		public void AWrongTapPlaysAFailSceneAndTheAskedCharacterItsSuccessScene()
		{
			Camera cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			CharSeekGameCon_E301_C5 game = new GameObject("Game").AddComponent<CharSeekGameCon_E301_C5>();
			game.gameCam = cam;
			game.startScene = Hidden("Start", 1)[0];
			game.induceEff = Hidden("Induce", 1)[0];
			game.touchAreas = new[] { Scene.Box("Father", new Vector3(-3f, 0f, 0f)), Scene.Box("Cat", new Vector3(3f, 0f, 0f)) };
			game.charIndexes = new[] { 1, 1 };
			game.successEffs = Hidden("Eff", 2);
			game.successEffs[1].AddComponent<ParticleSystem>().duration = 1f;
			game.successScenes = Hidden("Success", 2);
			game.failScenes = Hidden("Fail", 2);
			game.waitScenes = Hidden("Wait", 2);
			game.successSound = game.gameObject.AddComponent<AudioSource>();
			game.failSound = game.gameObject.AddComponent<AudioSource>();
			EngineLoop.RunFrames(1);
			Assert.True(game.startScene.activeSelf);

			Scene.Tap(game.touchAreas[1]);
			Assert.False(game.successEffs[1].activeSelf);

			game.SendMessage("BeginGamePlay");
			Assert.True(game.induceEff.activeSelf);
			Scene.Tap(game.touchAreas[0]);
			Assert.True(game.failScenes[1].activeSelf);
			Assert.False(game.induceEff.activeSelf);

			game.SendMessage("BeginGamePlay");
			Scene.Tap(game.touchAreas[1]);
			Assert.True(game.successEffs[1].activeSelf);
			EngineLoop.Run(1.1f);
			Assert.True(game.successScenes[1].activeSelf);
		}

		[Fact]
		public void AnIdleChildSeesTheWaitSceneOfTheAskedCharacterAfterWaitTime()
		{
			CharSeekGameCon_E301_C5 game = new GameObject("Game").AddComponent<CharSeekGameCon_E301_C5>();
			game.gameCam = Scene.Cam(new Vector3(0f, 0f, -10f));
			game.startScene = Hidden("Start", 1)[0];
			game.induceEff = Hidden("Induce", 1)[0];
			game.charIndexes = new[] { 0 };
			game.waitScenes = Hidden("Wait", 1);
			game.waitTime = 3f;
			EngineLoop.RunFrames(1);
			game.SendMessage("BeginGamePlay");

			EngineLoop.Run(2.5f);
			Assert.False(game.waitScenes[0].activeSelf);
			EngineLoop.Run(1f);
			Assert.True(game.waitScenes[0].activeSelf);
		}
	}
}
