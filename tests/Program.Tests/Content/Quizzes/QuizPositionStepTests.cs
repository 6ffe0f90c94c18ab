using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// Quiz position steps (E102w2GamePosition).
	[Collection("engine")]
	public class QuizPositionStepTests : EngineTest
	{
		[Fact]
		public void ARightAnswerMovesTheActorToTheMiddleSavesItsPlaceAndTurnsToTheNextStep()
		{
			ActorBase squirrel = new GameObject("Squirrel").AddComponent<ActorBase>();
			E102w2GamePosition step = new GameObject("Step").AddComponent<E102w2GamePosition>();
			step.actor = squirrel;
			step.movePosition1 = Scene.At(-3f, 0f);
			step.movePosition2 = Scene.At(0f, 1f);
			step.movePosition3 = Scene.At(3f, 0f);
			step.acorn = Scene.Obj("Acorn", false);
			step.currentStep = Scene.Obj("Step1");
			step.nextStep = Scene.Obj("Step2", false);
			step.delayTime = 0.5f;
			step.TrunOnTime = 1f;
			squirrel.transform.position = step.movePosition1.transform.position;
			PlayerPrefs.SetInt("102_Position", 0);
			EngineLoop.RunFrames(1);

			step.StartFailAction();
			EngineLoop.Run(2f);
			Assert.False(step.acorn.activeSelf);
			Assert.Equal(step.movePosition1.transform.position, squirrel.transform.position);

			step.StartSuccessAction();
			EngineLoop.Run(0.6f);
			Assert.True(step.acorn.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("102_Position"));
			EngineLoop.Run(1f);
			Assert.Equal(step.movePosition2.transform.position, squirrel.transform.position);
			Assert.True(step.nextStep.activeSelf);
			Assert.False(step.currentStep.activeSelf);
		}
	}
}
