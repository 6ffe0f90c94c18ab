using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// The e103 quiz show: blocks of quizzes, example buttons, a timer, LEDs and scores.
	[Collection("engine")]
	public class QuizShowTests : EngineTest
	{
		Camera cam;
		e103_QuizManager manager;
		e103_ScroeManager score;
		GameObject right, wrong, dialogQuiz;
		GameObject[] cheers, sulks, digits;
		Animator[] leds;

		GameObject Example(string name, e103_Example.AnswerType answer, string message)
		{
			GameObject go = Scene.Box(name, 0f, 0f, "TouchAble");
			e103_Example example = go.AddComponent<e103_Example>();
			example.Answer = answer;
			example.CS_Correct = Scene.Cutscene(name + "Yes", manager.gameObject, message);
			example.CS_wrong = Scene.Cutscene(name + "No", manager.gameObject, message);
			example.BtnObj = Scene.Child(go, name + "Button");
			example.ExampleImg = Scene.Obj(name + "Image");
			return go;
		}

		void BuildShow()
		{
			cam = Scene.OrthoCam();
			manager = new GameObject("QuizManager").AddComponent<e103_QuizManager>();
			GameObject mgr = manager.gameObject;
			right = Example("Apple", e103_Example.AnswerType.Correct, "SuccessQuiz");
			wrong = Example("Ball", e103_Example.AnswerType.Wrong, "FailQuiz");

			e103_Quiz quiz = new GameObject("Quiz").AddComponent<e103_Quiz>();
			quiz.QuizID = 1031;
			quiz.MedalID = 7;
			quiz.Dialog_Quiz = dialogQuiz = Scene.Cutscene("WhatIsThis");
			quiz.Dialog_Success_Array = Scene.Cutscenes("WellDone", 1);
			quiz.Dialog_Fail_Array = Scene.Cutscenes("TooBad", 1);
			quiz.ExampleImage = new GameObject[] { right, wrong };
			e103_ImageSubject subject = new GameObject("Subject").AddComponent<e103_ImageSubject>();
			subject.ImageSubject = Scene.Obj("SubjectImage");
			subject.CS_QuizDirection = Scene.Cutscene("SubjectAsk");
			subject.CS_AnswerDirection = Scene.Cutscene("SubjectAnswer");
			quiz.QuizSubject = subject.gameObject;

			e103_QuizBlock block = new GameObject("Block").AddComponent<e103_QuizBlock>();
			block.Quiz_Array = new GameObject[] { quiz.gameObject };
			block.Dialog_QuizAccount = Scene.Cutscene("BlockAccount");
			e103_QuizCategory category = new GameObject("Category").AddComponent<e103_QuizCategory>();
			category.QuizBlock_Array = new GameObject[] { block.gameObject };
			manager.QuizListManager = new GameObject("QuizList").AddComponent<e103_QuizListManager>();
			manager.QuizListManager.QuizCategory_Array = new GameObject[] { category.gameObject };
			manager.Dialog_NextBlock_Array = Scene.Cutscenes("NextBlock", 1);
			manager.ExampleImage = new GameObject[0];
			manager.Noise = Scene.Obj("Noise", false);

			e103_UIButtonController buttons = new GameObject("Buttons").AddComponent<e103_UIButtonController>();
			buttons.UIObj = Scene.Obj("ButtonPanel");
			buttons.UIShowPosition = Scene.At(0f, 0f);
			buttons.UIHidePosition = Scene.At(0f, -5f);
			buttons.BtnPosition_Two_Array = new GameObject[] { Scene.At(-2f, 0f), Scene.At(2f, 0f) };
			manager.ButtonController = buttons.gameObject;
			manager.CS_ShowButton = Scene.Cutscene("ShowButtons", buttons.gameObject, "ShowButtons");
			manager.TouchManager = new GameObject("Touch").AddComponent<e103_TouchManager>().gameObject;
			manager.TouchManager.GetComponent<e103_TouchManager>().TouchCamera = cam;
			e103_TimeCounter counter = new GameObject("Counter").AddComponent<e103_TimeCounter>();
			counter.Number_Ary = digits = Scene.Objs("Digit", 6, true);
			manager.TimeCounter = counter.gameObject;

			score = new GameObject("Score").AddComponent<e103_ScroeManager>();
			score.Player_Array = new GameObject[3];
			score.Led_Array = new GameObject[3];
			cheers = Scene.Objs("Cheer", 3);
			sulks = Scene.Objs("Sulk", 3);
			leds = new Animator[3];
			for (int i = 0; i < 3; i++)
			{
				e103_PlayerAction player = new GameObject("Player" + i).AddComponent<e103_PlayerAction>();
				player.CS_Correct = cheers[i];
				player.CS_Wrong = sulks[i];
				score.Player_Array[i] = player.gameObject;
				e103_LedAction led = new GameObject("Led" + i).AddComponent<e103_LedAction>();
				led.LedObj = (leds[i] = Scene.Led("LedLight" + i)).gameObject;
				score.Led_Array[i] = led.gameObject;
			}
			score.AnswerPosition_Array = new GameObject[] { Scene.At(-3f, 3f), Scene.At(0f, 3f), Scene.At(3f, 3f) };
			score.NotingObj = Scene.Obj("Nothing");
			score.MedalManager = new GameObject("Medals").AddComponent<medalManager_quiz_e101>();
			score.MedalManager.actorWinCnt = new int[2];
			manager.ScoreManager = score.gameObject;
			manager.CS_SuccessQuiz = Scene.Cutscene("Hooray", mgr, "ShowAnswerDirection");
			manager.CS_FailQuiz = Scene.Cutscene("Buzz", mgr, "ShowAnswerDirection");
			manager.CS_ClearQuiz = Scene.Obj("Clear", false);
			EngineLoop.RunFrames(1);

			// The opening cutscene builds the quiz list and opens the first block.
			mgr.SendMessage("SetUpQuizList");
			mgr.SendMessage("NextQuizBlock");
			Assert.True(Scene.RunUntil(() => manager.TouchManager.GetComponent<e103_TouchManager>().isTouchEnable, 30f));
			Assert.True(subject.ImageSubject.activeSelf);
		}

		[Fact]
		public void TappingTheRightExampleLightsTheGreenLedTheChildCheersScoresAndTheShowIsCleared()
		{
			BuildShow();

			Scene.Tap(cam, right);
			Assert.True(Scene.RunUntil(() => cheers[0].activeSelf, 5f));
			Assert.True(leds[0].GetCurrentAnimatorStateInfo(0).IsName("quiz_sreen_led_green"));
			Assert.True(leds[1].GetCurrentAnimatorStateInfo(0).IsName("quiz_sreen_led_red"));
			Assert.True(sulks[1].activeSelf && sulks[2].activeSelf);
			Assert.Equal(new[] { 1, 0, 0 }, score.Score_Array);
			Assert.Equal(1, score.MedalManager.userWinCnt);

			Assert.True(Scene.RunUntil(() => manager.CS_ClearQuiz.activeSelf, 10f));
			Assert.True(manager.Quizs_List[0].Quizess[0].GetComponent<e103_Quiz>().isSolved);
			Assert.Equal(new[] { 7 }, manager.MedalID_List.ToArray());
			Assert.Equal(new[] { 1 }, manager.SolvedCount_List.ToArray());
		}

		[Fact]
		public void WaitingWithoutTappingRepeatsTheQuestionCountsDownAndFailsTheQuiz()
		{
			BuildShow();

			EngineLoop.Run(5.2f);
			Assert.True(dialogQuiz.activeSelf);
			Assert.True(Scene.RunUntil(() => digits[5].activeSelf, 7f));
			Assert.False(manager.CS_FailQuiz.activeSelf);

			Assert.True(Scene.RunUntil(() => sulks[0].activeSelf, 8f));
			Assert.False(cheers[0].activeSelf);
			Assert.Equal(0, score.Score_Array[0]);
			Assert.Equal(1, score.Score_Array[1] + score.Score_Array[2]);
			Assert.True(Scene.RunUntil(() => manager.CS_ClearQuiz.activeSelf, 10f));
			Assert.Equal(new[] { 0 }, manager.SolvedCount_List.ToArray());
		}
	}
}
