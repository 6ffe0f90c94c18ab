using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>Actors (ActorChar/ActorBase) and their helpers.</summary>
	[Collection("engine")]
	public class ActorTests : EngineTest
	{
		[Fact]
		public void ActionStartMakesPritevioJumpForwardOverAnArcAndLand()
		{
			GameObject pritevio = new GameObject("Pritevio");
			ActorChar actor = pritevio.AddComponent<ActorChar>();
			actor.jumpHeight = 2f;
			Controller_Pritevio_Jumping jumping = new GameObject("Jumping").AddComponent<Controller_Pritevio_Jumping>();
			jumping.Pritevio = actor;
			jumping.jumpPos_z = 4f;
			jumping.speed = 4f;
			jumping.delayTime = 0.5f;
			EngineLoop.RunFrames(1);

			jumping.SendMessage("ActionStart");
			EngineLoop.Run(0.4f);
			Assert.Equal(Vector3.zero, pritevio.transform.position);
			EngineLoop.Run(0.6f);
			Assert.InRange(pritevio.transform.position.y, 1.5f, 2f);
			Assert.InRange(pritevio.transform.position.z, 1.5f, 2.5f);
			EngineLoop.Run(0.6f);
			Assert.True(pritevio.transform.position == new Vector3(0f, 0f, 4f));
		}

		[Fact]
		public void MoveToWalksAtItsSpeedReachesTheTargetAndStaysThere()
		{
			ActorChar actor = new GameObject("Boots").AddComponent<ActorChar>();
			Vector3 target = new Vector3(6f, 0f, 0f);
			EngineLoop.RunFrames(1);

			actor.MoveTo(target, 3f);
			EngineLoop.Run(1f);
			Assert.InRange(actor.transform.position.x, 2.8f, 3.2f);
			EngineLoop.Run(1.1f);
			Assert.True(actor.transform.position == target);

			actor.transform.position = Vector3.zero;
			EngineLoop.Run(0.5f);
			Assert.Equal(Vector3.zero, actor.transform.position);
		}

		[Fact]
		public void AZoneSwitchesGravityOffForTheActorEnteringIt()
		{
			GameObject pritevio = Scene.Box("Pritevio", new Vector3(-5f, 0f, 0f));
			ActorChar actor = pritevio.AddComponent<ActorChar>();
			pritevio.AddComponent<Rigidbody>().useGravity = true;
			GameObject zone = Scene.Box("Zone", new Vector3(5f, 0f, 0f));
			zone.GetComponent<BoxCollider>().isTrigger = true;
			zone.AddComponent<setGravity>().UseGravity = false;
			EngineLoop.RunFrames(1);

			actor.MoveTo(zone.transform.position, 20f);
			EngineLoop.Run(1f);
			Assert.False(actor.useGravity);
		}
	}
}
