using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The camera following actors and the endless road.</summary>
	[Collection("engine")]
	public class CameraAndBackgroundTests : EngineTest
	{
		[Fact]
		public void TheCameraFollowsTheWalkingActorAtItsOwnHeightWhileFollowIsOn()
		{
			Camera cam = Scene.Cam(new Vector3(0f, 0f, -10f));
			cam.transform.position = new Vector3(0f, 3f, -10f);
			ActorChar actor = new GameObject("Pritevio").AddComponent<ActorChar>();
			FollowTarget_Camera follow = cam.gameObject.AddComponent<FollowTarget_Camera>();
			follow.target = actor.transform;
			EngineLoop.RunFrames(1);

			cam.SendMessage("SetFollow", true);
			actor.MoveTo(new Vector3(0f, 0f, 5f), 5f);
			EngineLoop.Run(1.2f);
			Assert.True(cam.transform.position == new Vector3(0f, 3f, 5f));

			cam.SendMessage("SetFollow", false);
			actor.MoveTo(new Vector3(0f, 0f, 10f), 5f);
			EngineLoop.Run(1.2f);
			Assert.True(cam.transform.position == new Vector3(0f, 3f, 5f));
		}

		[Fact]
		public void TheRoadScrollsBackAndLeapfrogsItsFirstPieceAheadUntilStopped()
		{
			GameObject road = new GameObject("Road");
			GameObject[] pieces = { new GameObject("Piece0"), new GameObject("Piece1") };
			foreach (GameObject piece in pieces)
				piece.transform.parent = road.transform;
			RoadBackgroundManager manager = road.AddComponent<RoadBackgroundManager>();
			manager.backgroundParent = road;
			manager.backgroundChild = pieces;
			EngineLoop.RunFrames(1);

			road.SendMessage("AnimationStart");
			EngineLoop.Run(2f);
			Assert.InRange(road.transform.localPosition.z, -21f, -19f);
			Assert.Equal(0f, pieces[0].transform.localPosition.z);
			EngineLoop.Run(0.7f);
			Assert.Equal(203f, pieces[0].transform.localPosition.z);
			Assert.Equal(0f, pieces[1].transform.localPosition.z);

			road.SendMessage("AnimationStop");
			float stoppedAt = road.transform.localPosition.z;
			EngineLoop.Run(1f);
			Assert.Equal(stoppedAt, road.transform.localPosition.z);
		}
	}
}
