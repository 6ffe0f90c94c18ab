using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>Motion modules, visual effects, sound players and trigger relays.</summary>
	[Collection("engine")]
	public class MotionEffectSoundTriggerTests : EngineTest
	{
		/// <summary>A move module that moves a cloud at (1,1,0) by (3,0,0) in 1 s, after 0.5 s.</summary>
		static myMoveModule MoveModule(out GameObject cloud)
		{
			cloud = new GameObject("Cloud");
			cloud.transform.position = new Vector3(1f, 1f, 0f);
			myMoveModule module = new GameObject("Move").AddComponent<myMoveModule>();
			module.MoveTarget = cloud;
			module.targetPos = new Vector3(3f, 0f, 0f);
			module.time = 1f;
			module.delay = 0.5f;
			EngineLoop.RunFrames(1);
			return module;
		}

		[Fact]
		public void MoveModuleMovesItsTargetByTheOffsetAfterTheDelayAndStopActionBringsItBack()
		{
			GameObject cloud;
			myMoveModule module = MoveModule(out cloud);

			module.SendMessage("ActionStart");
			EngineLoop.Run(0.4f);
			Assert.Equal(new Vector3(1f, 1f, 0f), cloud.transform.position);
			EngineLoop.Run(1.3f);
			Assert.True(Vector3.Distance(new Vector3(4f, 1f, 0f), cloud.transform.position) < 0.01f);

			module.SendMessage("StopAction");
			EngineLoop.Run(1.2f);
			Assert.True(Vector3.Distance(new Vector3(1f, 1f, 0f), cloud.transform.position) < 0.01f);
		}

		[Fact]
		public void MoveModuleStoppedDuringItsDelayLeavesItsTargetHome()
		{
			GameObject cloud;
			myMoveModule module = MoveModule(out cloud);

			module.SendMessage("ActionStart");
			EngineLoop.Run(0.2f);
			module.SendMessage("StopAction");
			EngineLoop.Run(2f);
			Assert.True(Vector3.Distance(new Vector3(1f, 1f, 0f), cloud.transform.position) < 0.01f);
		}

		[Fact]
		public void FadeEffectFadesOutAndBackInUntilStoppedAtFullAlpha()
		{
			GameObject star = new GameObject("Star");
			star.AddComponent<MeshRenderer>();
			Effect_FadeInOut fade = star.AddComponent<Effect_FadeInOut>();
			fade.speed = 1f;
			fade.minAlphaValue = 0.2f;
			EngineLoop.RunFrames(1);

			fade.StartEffect();
			EngineLoop.Run(0.5f);
			Assert.InRange(star.GetComponent<Renderer>().material.color.a, 0.4f, 0.6f);
			EngineLoop.Run(0.35f);
			Assert.InRange(star.GetComponent<Renderer>().material.color.a, 0.15f, 0.3f);
			EngineLoop.Run(0.5f);
			Assert.True(star.GetComponent<Renderer>().material.color.a > 0.5f);

			fade.StopEffect();
			EngineLoop.RunFrames(2);
			Assert.Equal(1f, star.GetComponent<Renderer>().material.color.a);
		}

		[Fact]
		public void SoundPlayerPlaysItsClipAfterTheDelayOnlyForTheMatchingSignal()
		{
			GameObject player = new GameObject("Sound");
			AudioSource clap = player.AddComponent<AudioSource>();
			clap.clip = (AudioClip)Resources.Load("Sound/clap", typeof(AudioClip));
			clap.loop = true;
			SoundPlayer sound = player.AddComponent<SoundPlayer>();
			sound.sound_Actions = new[] { clap };
			sound.delayTime = 0.5f;
			EngineLoop.RunFrames(1);

			player.SendMessage("StartFailAction");
			EngineLoop.Run(1f);
			Assert.False(clap.isPlaying);

			player.SendMessage("StartSuccessAction");
			EngineLoop.Run(0.3f);
			Assert.False(clap.isPlaying);
			EngineLoop.Run(0.3f);
			Assert.True(clap.isPlaying);
		}

		[Fact]
		public void ThePlayerEnteringTheZoneSendsTheMessageShowsTheEffectAndLeavingHidesIt()
		{
			GameObject runner = Scene.Box("Runner", new Vector3(-5f, 0f, 0f));
			runner.AddComponent<Rigidbody>().useGravity = false;
			GameObject bridge = new GameObject("Bridge");
			GameObject zone = Scene.Box("Zone", Vector3.zero);
			zone.GetComponent<BoxCollider>().isTrigger = true;
			onTriggerEnter_sendmessage relay = zone.AddComponent<onTriggerEnter_sendmessage>();
			relay.targetObj = runner;
			relay.stringMessage = "ActionStart";
			relay.sendMessageObj = Scene.Hider("BridgeHider", 0f, bridge);
			relay.eff = new GameObject("Eff");
			relay.eff.SetActive(false);
			EngineLoop.RunFrames(2);

			runner.transform.position = Vector3.zero;
			EngineLoop.Run(0.2f);
			Assert.True(relay.eff.activeSelf);
			Assert.False(bridge.activeSelf);

			runner.transform.position = new Vector3(5f, 0f, 0f);
			EngineLoop.Run(0.2f);
			Assert.False(relay.eff.activeSelf);
		}
	}
}
