using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// Card quiz with hearts, stars and medal (quiz111).
	[Collection("engine")]
	public class CardQuizTests : EngineTest
	{
		static dialogArray_quiz111[] Dialogs(int n)
		{
			dialogArray_quiz111[] a = new dialogArray_quiz111[n];
			for (int i = 0; i < n; i++)
				a[i] = new dialogArray_quiz111 { dialogData = Scene.Objs("Ask" + i + "_", 2) };
			return a;
		}

		[Fact]
		public void TappingTheCardThatAnswersAddsAHeartAndTheSuccessCount()
		{
			Camera cam = Scene.OrthoCam();
			GameController_quiz111 game = new GameObject("Game").AddComponent<GameController_quiz111>();
			QuestionManager_quiz111 questions = new GameObject("Questions").AddComponent<QuestionManager_quiz111>();
			TimeManager_quiz111 timer = new GameObject("Timer").AddComponent<TimeManager_quiz111>();
			HeartIconManager_quiz111 hearts = new GameObject("Hearts").AddComponent<HeartIconManager_quiz111>();
			game.questionMng = timer.questionMng = questions;
			game.timeMng = questions.tm = timer;
			game.heartMng = questions.heartMng = hearts;
			questions.gc = timer.gc = game;
			game.isTouchEnable = Scene.Obj("TouchOn", false);
			game.backGround = Scene.Objs("Sky", 1);
			timer.timeIcon = Scene.Objs("Clock", 5, true);
			hearts.heartOn = Scene.Objs("Heart", 5, true);
			questions.cards = new Card_quiz111[5];
			questions.stars = new Star_quiz111[5];
			for (int i = 0; i < 5; i++)
			{
				hearts.heartOn[i].AddComponent<Heart_quiz111>().id = i;
				questions.cards[i] = Scene.Box("Card" + i, i * 2f - 4f, -4f).AddComponent<Card_quiz111>();
				questions.cards[i].id = i;
				questions.cards[i].qm = questions;
				questions.cards[i].checkUI = Scene.Obj("Check" + i, false);
				questions.stars[i] = Scene.Obj("Star" + i).AddComponent<Star_quiz111>();
				questions.stars[i].id = i;
				questions.stars[i].ActivePos = Scene.At(i - 2f, 4f).transform;
			}
			questions.cardActivePos = new Transform[] { Scene.At(-2f, 0f).transform, Scene.At(2f, 0f).transform };
			questions.successCardMoveLeftPos = questions.successCardMoveRightPos = new Transform[] { Scene.At(0f, 3f).transform };
			questions.questionDialog = Dialogs(5);
			questions.touchDialog = new touchDialogArray_quiz111[5];
			for (int i = 0; i < 5; i++)
				questions.touchDialog[i] = new touchDialogArray_quiz111 { dialogData = Scene.Objs("Say" + i + "_", 2) };
			questions.successDialog = questions.successEffect = Scene.Objs("Yes", 2);
			questions.questionStartSound = questions.successSound = Scene.Obj("Sound", false);
			EngineLoop.RunFrames(1);

			game.ActionQuestion();
			EngineLoop.Run(0.5f);
			Card_quiz111 answer = questions.cards[0];
			Assert.Contains(answer.transform.position, new[] { questions.cardActivePos[0].position, questions.cardActivePos[1].position });
			Scene.Tap(cam, answer.gameObject);
			Assert.False(answer.checkUI.activeSelf);

			game.EnalbeTouch();
			Scene.Tap(cam, answer.gameObject);
			Assert.True(answer.checkUI.activeSelf);
			Assert.True(hearts.heartOn[0].activeSelf);
			Assert.False(hearts.heartOn[1].activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("SuccessCount_quiz111"));
			Assert.False(game.GetTouchState());
		}
	}
}
