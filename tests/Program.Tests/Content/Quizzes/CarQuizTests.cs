using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// Quiz with medals (quiz e101).
	[Collection("engine")]
	public class CarQuizTests : EngineTest
	{
		static GameObject[] Animated(string name, int n)
		{
			GameObject[] a = Scene.Objs(name, n, true);
			foreach (GameObject go in a)
				go.AddComponent<Animator>();
			return a;
		}

		[Fact]
		public void TappingTheRightChoiceShowsTheAnswerAndTheChildsWinIsSaved()
		{
			Camera cam = Scene.OrthoCam();
			gameController_quiz_e101 quiz = new GameObject("Quiz").AddComponent<gameController_quiz_e101>();
			quiz.mMgr = new GameObject("Main").AddComponent<mainManager_quiz_e101>();
			quiz.mMgr.medalLength = 1;
			quiz.sMgr = new GameObject("State").AddComponent<stateManager_quiz_e101>();
			quiz.sMgr.bChoice = new bool[4];
			quiz.sMgr.bArr = new bool[4];
			quiz.sMgr.bRight = new bool[4];
			quiz.medalMgr = new GameObject("Medals").AddComponent<medalManager_quiz_e101>();
			quiz.medalMgr.actorWinCnt = new int[2];
			quiz.medalMgr.setWinName = new string[] { "bennyWin", "ticoWin", "userWin" };
			quiz.cam = cam;
			quiz.buttonObj = new GameObject[4];
			for (int i = 0; i < 4; i++)
				quiz.buttonObj[i] = Scene.Box("Choice" + i, i * 2f - 3f, -3f, "Respawn");
			quiz.successNum = 1;
			quiz.successObj = quiz.buttonObj[1];
			quiz.medalType = 9001;
			quiz.showObj = Scene.Objs("Shown", 4);
			quiz.showPos = new GameObject[] { Scene.At(-2f, 2f), Scene.At(0f, 2f), Scene.At(2f, 2f) };
			quiz.choiceEff = quiz.countObj = quiz.successDialog = quiz.actorFailAction = Scene.Objs("Fx", 4);
			quiz.countAction = quiz.twinkleAction = quiz.questionMark = Scene.Obj("Count");
			quiz.successAction = Scene.Obj("Success", false);
			quiz.screenAni = new GameObject("Screen").AddComponent<Animator>();
			quiz.successEff = Animated("Yes", 2);
			quiz.failEff = Animated("No", 3);
			quiz.clickSE = quiz.rightSE = quiz.wrongSE = Scene.Sound();
			quiz.bStart = true;
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, quiz.successObj);
			Assert.True(quiz.successAction.activeSelf);
			Assert.False(quiz.countAction.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.True(quiz.showObj[1].activeSelf);
			Assert.Equal(quiz.showPos[1].transform.position, quiz.showObj[1].transform.position);
			Assert.True(quiz.screenAni.GetBool("Action"));

			quiz.medalMgr.SendMessage("SetWinData");
			Assert.Equal(1, PlayerPrefs.GetInt("userWin"));
			Assert.Equal(0, PlayerPrefs.GetInt("bennyWin", -1));
		}
	}
}
