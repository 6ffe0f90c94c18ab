using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// English level test (box quiz), scored by EngLevelTestPlayerInfoCon.
	[Collection("engine")]
	public class EnglishLevelTestTests : EngineTest
	{
		Camera cam;
		GameObject apple, ball, endScene, successScene, failScene;

		BoxQuizCon_EngLevelTest_1B BuildBoxQuiz()
		{
			cam = Scene.OrthoCam();
			apple = Scene.Box("Apple", -2f, 0f);
			ball = Scene.Box("Ball", 2f, 0f);
			EngLevelTestPlayerInfoCon info = new GameObject("PlayerInfo").AddComponent<EngLevelTestPlayerInfoCon>();
			info.questionNumArray = new int[] { 0, 0, 1 };
			info.playerScoreArray = new int[3];
			info.scoreCategorys = new string[] { "phonics", "word", "box" };
			info.passScore = 1;
			info.passSceneName = "EngLevelTest_2A";
			info.failSceneName = "EngLevelTest_Retry";

			BoxQuizCon_EngLevelTest_1B quiz = new GameObject("BoxQuiz").AddComponent<BoxQuizCon_EngLevelTest_1B>();
			quiz.gameCam = cam;
			quiz.playerInfoCon = info;
			quiz.touchableItems = new GameObject[] { apple, ball };
			quiz.itemTouchInduceEffs = Scene.Objs("Induce", 2);
			quiz.successEffs = Scene.Objs("SuccessEff", 2);
			quiz.questionScenes = Scene.Objs("AskApple", 1);
			quiz.waitScenes = Scene.Objs("Wait", 1);
			quiz.startScene = Scene.Obj("Start", false);
			quiz.endScene = endScene = Scene.Obj("End", false);
			quiz.gameDoneEff = Scene.Obj("Done", false);
			successScene = Scene.Obj("Yes", false);
			failScene = Scene.Obj("No", false);
			quiz.successScenes = new GameObject[] { successScene };
			quiz.failScenes = new GameObject[] { failScene };
			quiz.boxCenForm = Scene.Obj("BoxCenter").transform;
			quiz.boxOutForms = new Transform[] { Scene.Obj("BoxOut").transform };
			quiz.itemMoveSound = quiz.touchActivateSound = quiz.itemScaleSound = Scene.Sound();
			quiz.successSound = quiz.failSound = quiz.gameDoneSound = Scene.Sound();
			quiz.answerItemNames = new string[] { "Apple" };
			quiz.boxIndexes = new int[] { 0 };

			EngineLoop.RunFrames(1);
			Assert.True(quiz.startScene.activeSelf);
			quiz.SendMessage("ReadyGame");
			Assert.True(quiz.questionScenes[0].activeSelf);
			quiz.SendMessage("ActivateTouch");
			return quiz;
		}

		[Fact]
		public void TappingTheAskedBoxScoresAndThePassSceneIsSavedForTheNextStep()
		{
			BuildBoxQuiz();

			Scene.Tap(cam, apple);
			Assert.True(successScene.activeSelf);
			successScene.SetActive(false);
			EngineLoop.Run(3.5f);

			Assert.False(apple.activeSelf);
			Assert.True(endScene.activeSelf);
			Assert.Equal("EngLevelTest_2A", PlayerPrefs.GetString("EngLevelTestNextScene"));
		}

		[Fact]
		public void TappingTheWrongBoxFailsTheTestAndSavesTheRetryScene()
		{
			BuildBoxQuiz();

			Scene.Tap(cam, ball);
			Assert.True(failScene.activeSelf);
			Assert.False(successScene.activeSelf);
			failScene.SetActive(false);
			EngineLoop.RunFrames(2);

			Assert.True(endScene.activeSelf);
			Assert.Equal("EngLevelTest_Retry", PlayerPrefs.GetString("EngLevelTestNextScene"));
			Assert.Equal(1, PlayerPrefs.GetInt("_box_incorrectNum"));
		}
	}
}
