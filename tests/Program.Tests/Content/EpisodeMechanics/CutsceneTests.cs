using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>Cutscene objects play their timed notes and switch themselves off.</summary>
	[Collection("engine")]
	public class CutsceneTests : EngineTest
	{
		static Note At(float beat, float length, CutsceneStep.Action action, GameObject target)
		{
			Note note = new Note();
			note.Time = beat;
			note.Length = length;
			note.Step = new CutsceneStep { action = action, target = target };
			return note;
		}

		[Fact]
		public void ASwitchedOnCutscenePlaysItsNotesOnTheBeatAndTurnsItselfOffAfterTheLast()
		{
			GameObject bubble = new GameObject("Bubble");
			bubble.SetActive(false);
			ActorChar boots = new GameObject("Boots").AddComponent<ActorChar>();
			GameObject spot = new GameObject("Spot");
			spot.transform.position = new Vector3(2f, 0f, 0f);
			GameObject scene = new GameObject("Scene");
			scene.SetActive(false);
			CutsceneMgr cutscene = scene.AddComponent<CutsceneMgr>();
			cutscene.bpm = 120f;
			Note walk = At(2f, 2f, CutsceneStep.Action.MoveTo, boots.gameObject);
			walk.Step.position = spot.transform;
			walk.Step.speed = 4f;
			cutscene.notes = new[] { walk, At(1f, 0f, CutsceneStep.Action.SetActive, bubble) };

			scene.SetActive(true);
			EngineLoop.Run(0.4f);
			Assert.False(bubble.activeSelf);
			EngineLoop.Run(0.2f);
			Assert.True(bubble.activeSelf);
			Assert.True(boots.transform.position == Vector3.zero);
			EngineLoop.Run(1f);
			Assert.True(boots.transform.position == spot.transform.position);
			Assert.True(scene.activeSelf);
			EngineLoop.Run(0.5f);
			Assert.False(scene.activeSelf);
		}

		[Fact]
		public void EndCutsceneStopsItAtOnceAndRestartPlaysItFromTheStart()
		{
			GameObject bubble = new GameObject("Bubble");
			bubble.SetActive(false);
			GameObject scene = new GameObject("Scene");
			CutsceneMgr cutscene = scene.AddComponent<CutsceneMgr>();
			cutscene.notes = new[] { At(1f, 1f, CutsceneStep.Action.SetActive, bubble) };
			EngineLoop.Run(0.5f);

			scene.SendMessage("EndCutscene");
			Assert.False(scene.activeSelf);
			scene.SetActive(true);
			EngineLoop.Run(0.7f);
			Assert.False(bubble.activeSelf);
			EngineLoop.Run(0.4f);
			Assert.True(bubble.activeSelf);
		}
	}
}
