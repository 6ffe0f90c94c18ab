using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Bike ride, mic-driven puddles (e212 W2 g1).
	[Collection("engine")]
	public class MicPuddleTests : EngineTest
	{
		[Fact]
		public void ShoutingAtThePuddleRidesThroughCleanAndSilenceSplashesTheBike()
		{
			GameObject bike = Scene.Box("Bike", Vector3.zero);
			bike.GetComponent<BoxCollider>().isTrigger = true;
			bike.AddComponent<Rigidbody>().isKinematic = true;
			GameController_e212w2g1 game = bike.AddComponent<GameController_e212w2g1>();
			game.background = new GameObject("Road").AddComponent<LoopBackgrounds>();
			game.background.targetBackground = new[] { new GameObject("Road0"), new GameObject("Road1") };
			game.background.direction = "none";
			game.background.speed = 10f;
			game.slowSpeed = 2f;
			game.Obj_Dirty = Scene.Point("Dirty", new Vector3(0, 0, 20)).gameObject;
			Scene.Box("dirty02_Game", new Vector3(0, 0, 20), game.Obj_Dirty.transform);
			game.Obj_Dirty.SetActive(false);
			game.Pos_EventLine = Scene.Point("EventLine", new Vector3(0, 0, 8));
			game.CutScene_MicModule = Scene.Obj("CutScene_Mic", false);
			MicComponent mic = game.CutScene_MicModule.AddComponent<MicComponent>();
			game.maxGameCount = 2;
			game.Eff_Dirty = Scene.Obj("Eff_Dirty", false);
			game.Eff_Speed = new GameObject("Eff_Speed").AddComponent<ParticleSystem>();
			game.Eff_Currect = Scene.Obj("Eff_Clean", false);
			game.Dialog_Success = Scene.Obj("Dialog_Success", false);
			game.Dialog_Fail = Scene.Objs("Dialog_Fail", 1);
			game.Dialog_Wait = Scene.Obj("Dialog_Wait", false);
			game.Dialog_End = Scene.Obj("Dialog_End", false);
			game.Snd_Painting = Scene.Sound("Snd_Painting");
			game.Snd_Riding = game.Snd_Wind = Scene.Sound("Snd_Ride");
			EngineLoop.RunFrames(1);
			game.SendMessage("Active_Game");	// the start dialog's last step
			try
			{
				foreach (bool shout in new[] { true, false })
				{
					Scene.RunUntil(() => game.CutScene_MicModule.activeSelf);	// a puddle reaches the event line
					MicDevice.Level = shout ? 0.6f : 0f;	// the child's turn at the mic
					EngineLoop.RunFrames(3);
					MicDevice.Level = 0f;
					Assert.Equal(shout, mic.isSounded);
					game.SendMessage(mic.isSounded ? "Success" : "Fail");	// what the mic cutscene reports
					game.CutScene_MicModule.SetActive(false);
					Assert.Equal(shout, game.Dialog_Success.activeSelf);
					Assert.Equal(shout ? 2f : 10f, game.background.speed);	// slowing down only for a clean ride
					Scene.RunUntil(() => game.Snd_Painting.volume != 1f, 6f);	// the puddle reaches the bike
					Assert.Equal(shout ? 0.4f : 0.8f, game.Snd_Painting.volume);
					Assert.Equal(!shout, game.Eff_Dirty.activeSelf);
					Assert.Equal(!shout, game.Dialog_Fail[0].activeSelf);
					EngineLoop.Run(1.5f);
					Assert.Equal(10f, game.background.speed);
					GameObject clean = GameObject.Find("Eff_Clean(Clone)");
					Assert.Equal(shout, clean != null);
					Object.Destroy(clean);
					game.Dialog_Success.SetActive(false);
					game.Snd_Painting.volume = 1f;
				}
				EngineLoop.Run(4f);
				Assert.True(game.Dialog_End.activeSelf);
			}
			finally
			{
				MicDevice.Level = 0f;
			}
		}
	}
}
