using System;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Letters into nests (215C2).
	[Collection("engine")]
	public class LettersIntoNestsTests : EngineTest
	{
		[Fact]
		public void TheAskedLetterDroppedOnAWrongNestReturnsAndOnTheAskedNestStaysThereAndTheNextIsAsked()
		{
			Camera cam = Scene.OrthoCam();
			GameController_215C2 game = new GameObject("Game").AddComponent<GameController_215C2>();
			game.letterParent = Scene.Obj("Letters");
			game.letter = new letter_215C2[3];
			game.nest = new nest_215C2[3];
			game.nestPosition = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				game.letter[i] = Scene.Box("Letter" + i, i * 3f - 3f, -3f, null, game.letterParent).AddComponent<letter_215C2>();
				game.letter[i].gameController = game;
				game.letter[i].base_position = Scene.At(i * 3f - 3f, -3f).transform;
				game.nest[i] = Scene.At(i * 3f - 3f, 2f).AddComponent<nest_215C2>();
				game.nest[i].successObject = Scene.Obj("Chicks" + i, false);
				game.nestPosition[i] = game.nest[i].transform;
			}
			Touch_Controller_Multi touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
			touch.targetCamera = cam;
			touch.game_Controller = game.gameObject;
			game.touchController = touch;
			game.dialogQuestion = Scene.Objs("Ask", 3);
			game.dialogFail = Scene.Objs("Fail", 3);
			game.successEffect = game.successFeedback = game.successFeedbackAnimation = Scene.Objs("Success", 3);
			game.dialogGuide = game.dialogEnd = Scene.Obj("Dialog", false);
			EngineLoop.Run(2.1f);
			letter_215C2 asked = Array.Find(game.letter, l => l.Get_isQuestion());
			int nest = Array.FindIndex(game.dialogQuestion, d => d.activeSelf);
			int wrong = (nest + 1) % 3;
			Vector3 home = asked.transform.position;

			touch.gameObject.SetActive(true);
			Scene.Drag(cam, asked.gameObject, game.nest[wrong].gameObject);
			Assert.True(game.dialogFail[wrong].activeSelf);
			EngineLoop.Run(1.2f);
			Assert.Equal(home, asked.transform.position);

			Scene.Drag(cam, asked.gameObject, game.nest[nest].gameObject);
			Assert.True(game.nest[nest].successObject.activeSelf);
			EngineLoop.Run(2.2f);
			Assert.Equal(game.nestPosition[nest].position, asked.transform.position);
			Assert.True(asked.Get_isComplete());
			Assert.Equal(2, Array.FindAll(game.dialogQuestion, d => d.activeSelf).Length);
		}
	}
}
