using System;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// E301 card, picture and alphabet quizzes (SHGameBase).
	[Collection("engine")]
	public class E301QuizTests : EngineTest
	{
		static T Quiz<T>(Camera cam, PlayerInfoCon_E301_Quiz info) where T : SHGameBase
		{
			T quiz = new GameObject("Quiz").AddComponent<T>();
			quiz.gameCam = cam;
			quiz.startScene = Scene.Obj("Start", false);
			quiz.endScene = Scene.Obj("End", false);
			quiz.waitScenes = Scene.Objs("Wait", 2);
			quiz.successScenes = Scene.Objs("Success", 1);
			quiz.failScenes = Scene.Objs("Fail", 1);
			quiz.successEff = Scene.Obj("SuccessEff", false);
			info.questionNumArray = new int[] { 2, 1 };
			info.playerScoreArray = new int[2];
			info.scoreCategorys = new string[] { "Card", "Picture" };
			info.passScore = 1;
			return quiz;
		}

		[Fact]
		public void TappingTheNamedCardScoresAndTappingAnotherPunchesTheCardsUntilTheEndScene()
		{
			Camera cam = Scene.Cam();
			PlayerInfoCon_E301_Quiz info = new GameObject("PlayerInfo").AddComponent<PlayerInfoCon_E301_Quiz>();
			CardQuizCon_E301_Quiz_01 quiz = Quiz<CardQuizCon_E301_Quiz_01>(cam, info);
			GameObject[] cards = { new GameObject("Card0"), new GameObject("Card1") };
			string[] names = { "Apple", "Ball" };
			for (int c = 0; c < 2; c++)
				foreach (string n in names)
					Scene.Box(n, new Vector3(c * 4 - 2, 0, 10), cards[c].transform).SetActive(false);
			quiz.cards = cards;
			quiz.itemNames = names;
			quiz.itemIndexes = new int[] { 0, 1 };
			quiz.cardIndexes = new int[] { 0, 1 };
			quiz.gamePlayNum = 2;
			quiz.questionScenes = Scene.Objs("Question", 2);
			quiz.itemTouchInduceEffs = new GameObject[0];
			quiz.playerInfoCon = info;
			quiz.cam2D = new GameObject("Cam2D").AddComponent<Camera>();
			quiz.itemAppearSound = quiz.itemDisappearSound = quiz.touchActivateSound = Scene.Sound("Sound");
			quiz.successSound = quiz.failSound = quiz.itemAppearSound;
			EngineLoop.RunFrames(1);
			Assert.True(quiz.startScene.activeSelf);

			Scene.End(quiz.startScene);
			quiz.SendMessage("ReadyGame");	// the start cutscene's last step
			for (int round = 0; round < 2; round++)
			{
				Scene.RunUntil(() => Scene.Playing(quiz.questionScenes) != null);
				GameObject question = Scene.Playing(quiz.questionScenes);
				string asked = names[Array.IndexOf(quiz.questionScenes, question)];
				Scene.End(question);
				GameObject pick = null;
				foreach (GameObject card in cards)
					foreach (Transform item in card.transform)
						if (item.gameObject.activeSelf && (item.name == asked) == (round == 0))
							pick = item.gameObject;
				Scene.Tap(cam, pick, 3);
				GameObject reaction = round == 0 ? quiz.successScenes[0] : quiz.failScenes[0];
				Assert.True(reaction.activeSelf);
				Assert.Equal(1, info.playerScoreArray[0]);
				Scene.End(reaction);
			}

			EngineLoop.Run(1.2f);
			Assert.True(quiz.endScene.activeSelf);
			Assert.False(quiz.gameObject.activeSelf);
		}

		[Fact]
		public void AWrongPictureAtTheLastRoundShowsTheFailEndingAndSavesTheIncorrectCount()
		{
			TrackCon_EnglishLv03.episodeName = "E301";
			Camera cam = Scene.Cam();
			PlayerInfoCon_E301_Quiz info = new GameObject("PlayerInfo").AddComponent<PlayerInfoCon_E301_Quiz>();
			info.passScore = 2;
			PictureQuizCon_E301_Quiz_01 quiz = Quiz<PictureQuizCon_E301_Quiz_01>(cam, info);
			GameObjArray pictures = new GameObjArray();
			pictures.gameObjArray = new GameObject[] { Scene.Box("Right", new Vector3(-2, 0, 10)), Scene.Box("Wrong", new Vector3(2, 0, 10)) };
			foreach (GameObject p in pictures.gameObjArray)
				p.SetActive(false);
			PictureQuizCon_E301_Quiz_01.PictureQuizResource round = new PictureQuizCon_E301_Quiz_01.PictureQuizResource();
			round.picturesArray = new GameObjArray[] { pictures };
			round.questionScenes = Scene.Objs("Question", 1);
			round.correctIndexes = new int[] { 0 };
			quiz.resources = new PictureQuizCon_E301_Quiz_01.PictureQuizResource[] { round };
			quiz.gamePlayNum = 1;
			quiz.endScenes = new GameObject[] { Scene.Obj("Passed", false), Scene.Obj("Failed", false) };
			quiz.itemTouchInduceEffs = new GameObject[0];
			quiz.playerInfoCon = info;
			quiz.cam2D = new GameObject("Cam2D").AddComponent<Camera>();
			quiz.itemAppearSound = quiz.itemDisappearSound = quiz.touchActivateSound = Scene.Sound("Sound");
			quiz.successSound = quiz.failSound = quiz.itemAppearSound;
			EngineLoop.RunFrames(1);
			Scene.End(quiz.startScene);
			quiz.SendMessage("ReadyGame");
			EngineLoop.Run(0.7f);
			Scene.End(round.questionScenes[0]);

			Scene.Tap(cam, pictures.gameObjArray[1], 3);
			Scene.End(quiz.failScenes[0]);
			EngineLoop.Run(0.7f);

			Assert.True(quiz.endScenes[1].activeSelf);
			Assert.False(quiz.endScenes[0].activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("E301_Picture_incorrectNum"));
			Assert.Equal(2, PlayerPrefs.GetInt("E301_Card_incorrectNum"));
		}
	}
}
