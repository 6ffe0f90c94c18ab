using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// The English quiz booth against Benny and Tico (EngQuizMainCon, EngQuizProcessCon and helpers).
	[Collection("engine")]
	public class QuizBoothTests : EngineTest
	{
		Camera cam;
		EngQuizMainCon booth;
		EngQuizProcessCon quiz;
		GameObject catWord, dogWord, catPic, dogPic;

		void BuildBooth()
		{
			SetUpBooth();
			EngineLoop.RunFrames(1);
			Assert.True(Scene.RunUntil(() => dogWord.activeSelf && catWord.activeSelf && dogPic.activeSelf, 30f));
			EngineLoop.Run(3f);
		}

		/// <summary>The booth with its one quiz (dog is right), not yet played.</summary>
		void SetUpBooth()
		{
			cam = Scene.OrthoCam();
			booth = new GameObject("QuizBooth").AddComponent<EngQuizMainCon>();
			booth.quizBoothLEDArr = new GameObject[] { Scene.Led("BoothLed0").gameObject, Scene.Led("BoothLed1").gameObject, Scene.Led("BoothLed2").gameObject };
			booth.quizScreenLED = Scene.Led("ScreenLed").gameObject;
			booth.digitNumArr = Scene.Objs("Digit", 6);
			booth.quizBoothScreenArr = new GameObject[] { Scene.At(-3f, 3f), Scene.At(0f, 3f), Scene.At(3f, 3f) };
			booth.buttonArr = new GameObject[3];
			for (int i = 0; i < 3; i++)
				Scene.Child(booth.buttonArr[i] = Scene.Obj("Booth" + i), "Button");
			booth.sequenceAnnounceSceneArr = Scene.Cutscenes("Announce", 3);
			booth.playerSuccessReactionArr = Scene.Objs("Yay", 3);
			booth.playerFailReactionArr = Scene.Objs("Aww", 3);
			booth.vocaQuizTypeArr = booth.sentenceQuizTypeArr = new GameObject[0];
			booth.itemBack = Scene.Obj("ItemBack");
			booth.whiteNoiseObj = Scene.Obj("WhiteNoise", false);
			booth.questionMark = Scene.Obj("QuestionMark");
			booth.transformStorage = Scene.Obj("Forms");
			Scene.Child(booth.transformStorage, "ItemBackUpForm", 0f, 2f);
			Scene.Child(booth.transformStorage, "ItemBackDownForm", 0f, -2f);
			GameObject two = Scene.Child(booth.transformStorage, "TwoButtonForm");
			Scene.Child(two, "ButtonForm01", -2f, -1f);
			Scene.Child(two, "ButtonForm02", 2f, -1f);
			booth.soundStorage = Scene.Obj("Sounds");
			foreach (string sound in new[] { "ButtonPressSound", "CorrectSound", "IncorrectSound", "ItemBackMoveSound", "NewQuizSound", "WhiteNoiseSound" })
				Scene.Sound(sound, booth.soundStorage);
			booth.endScene = Scene.Obj("End", false);

			EngQuizTypeCon phonics = new GameObject("Phonics").AddComponent<EngQuizTypeCon>();
			phonics.indexList = new List<int>();
			phonics.typeIntroScene = Scene.Cutscene("PhonicsIntro");
			booth.phonicsQuizTypeArr = new GameObject[] { phonics.gameObject };
			GameObject quizObj = Scene.Child(phonics.gameObject, "DogQuiz");
			quizObj.SetActive(false);
			quiz = quizObj.AddComponent<EngQuizProcessCon>();
			quizObj.AddComponent<TwinkleMakeItem>().twinkleItems = new GameObject[0];
			quiz.engQuizMainCon = booth;
			quiz.engQuizTypeCon = phonics;
			quiz.gameCam = cam;
			quiz.medalID = 5;
			quiz.quizID = 640;
			quiz.uiItemArr = new GameObject[] { catWord = Scene.Box("cat", 0f, 0f, "TouchAble"), dogWord = Scene.Box("dog", 0f, 0f, "TouchAble") };
			quiz.answerItemArr = new GameObject[] { catPic = Scene.Obj("CatPicture"), dogPic = Scene.Obj("DogPicture") };
			foreach (GameObject go in new[] { catWord, dogWord, catPic, dogPic })
				go.SetActive(false);
			quiz.correctUIItem = dogWord;
			quiz.showObjArr = new GameObject[0];
			quiz.uiPlaceFormArr = new Transform[] { Scene.At(-2f, 0f).transform, Scene.At(2f, 0f).transform };
			quiz.answerPlaceFormArr = new Transform[] { Scene.At(-2f, 2f).transform, Scene.At(2f, 2f).transform };
			quiz.questionSceneArr = Scene.Cutscenes("WhichIsDog", 1);
			quiz.successSceneArr = Scene.Cutscenes("Right", 1);
			quiz.failSceneArr = Scene.Cutscenes("Wrong", 1);
			quiz.correctUIExplainSceneArr = Scene.Cutscenes("ThisWordIsDog", 1);
			quiz.correctAnswerExplainSceneArr = Scene.Cutscenes("ThisIsADog", 1);
		}

		[Fact]
		public void PressingTheRightWordScoresForTheChildLightsTheBoothAndSavesTheWins()
		{
			BuildBooth();
			GameObject penguin = Scene.At(0f, 0f);
			PlacePenguinPosCon_Quiz_E111 place = new GameObject("PenguinPlace").AddComponent<PlacePenguinPosCon_Quiz_E111>();
			place.penguin = penguin;
			place.conArr = quiz.successSceneArr;
			place.movePosition = new Vector3(0f, 5f, 0f);

			Scene.Tap(cam, dogWord);
			Assert.True(Scene.RunUntil(() => booth.playerSuccessReactionArr[0].activeSelf, 2f));
			Assert.True(booth.quizScreenLED.GetComponent<Animator>().GetBool("Action"));
			Assert.True(booth.playerFailReactionArr[1].activeSelf && booth.playerFailReactionArr[2].activeSelf);
			Assert.Equal(new[] { 1, 0, 0 }, booth.playerScoreArr);
			Assert.True(Scene.RunUntil(() => quiz.successSceneArr[0].activeSelf, 2f));
			EngineLoop.RunFrames(1);
			Assert.True(penguin.transform.position == place.movePosition);

			Assert.True(Scene.RunUntil(() => booth.endScene.activeSelf, 10f));
			Assert.False(booth.gameObject.activeSelf);
			Assert.False(dogWord.activeSelf);
			Assert.False(booth.quizScreenLED.GetComponent<Animator>().GetBool("Action"));
			Assert.Equal(1, PlayerPrefs.GetInt("userWin"));
			Assert.Equal(0, PlayerPrefs.GetInt("bennyWin") + PlayerPrefs.GetInt("ticoWin"));
		}

		[Fact]
		public void PressingTheWrongWordLetsAnActorWinAndTheHelpersShowTheCorrectItem()
		{
			BuildBooth();
			GameObject[] glows = Scene.Objs("Glow", 2);
			CorrectItemDirectionCon_Quiz_E105 wordHint = quiz.correctUIExplainSceneArr[0].AddComponent<CorrectItemDirectionCon_Quiz_E105>();
			wordHint.engQuizProcessCon = quiz;
			wordHint.itemArr = glows;
			GameObject[] arrows = Scene.Objs("Arrow", 2);
			CorrectItemDirectionCon_Quiz_E111 pictureHint = quiz.correctAnswerExplainSceneArr[0].AddComponent<CorrectItemDirectionCon_Quiz_E111>();
			pictureHint.engQuizProcessCon = quiz;
			pictureHint.itemMatchType = CorrectItemDirectionCon_Quiz_E111.ItemMatchType.answerItem;
			pictureHint.itemArr = arrows;

			Scene.Tap(cam, catWord);
			Assert.True(Scene.RunUntil(() => booth.playerFailReactionArr[0].activeSelf, 2f));
			Assert.Equal(0, booth.playerScoreArr[0]);
			Assert.Equal(1, booth.playerScoreArr[1] + booth.playerScoreArr[2]);
			Assert.True(Scene.RunUntil(() => glows[1].activeSelf, 3f));
			Assert.False(glows[0].activeSelf);
			Assert.True(Scene.RunUntil(() => arrows[1].activeSelf, 2f));
			Assert.False(glows[1].activeSelf);

			Assert.True(Scene.RunUntil(() => booth.endScene.activeSelf, 10f));
			Assert.False(arrows[1].activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("userWin"));
			Assert.Equal(1, PlayerPrefs.GetInt("bennyWin") + PlayerPrefs.GetInt("ticoWin"));
		}

		[Fact]
		public void AShuffledCorrectAnswerQuizPutsItsAnswerInTheFirstSlotEvenWithMoreItemsThanSlots()
		{
			SetUpBooth();
			GameObject foxWord = Scene.Box("fox", 0f, 0f, "TouchAble"), foxPic = Scene.Obj("FoxPicture");
			foxWord.SetActive(false);
			foxPic.SetActive(false);
			// Three items for the two slots; the right one, fox, has item index 2.
			quiz.uiItemArr = new GameObject[] { catWord, dogWord, foxWord };
			quiz.answerItemArr = new GameObject[] { catPic, dogPic, foxPic };
			quiz.correctUIItem = foxWord;
			quiz.answerShowType = EngQuizProcessCon.AnswerShowType.correctAnswer;
			quiz.itemPosShuffleType = EngQuizProcessCon.ItemPosShuffleType.random;
			int exceptions = 0;
			Application.LogCallback count = (text, stack, type) => { if (type == LogType.Exception) exceptions++; };
			Application.logMessageReceived += count;
			try
			{
				EngineLoop.RunFrames(1);
				Assert.True(Scene.RunUntil(() => foxPic.activeSelf, 30f));
			}
			finally
			{
				Application.logMessageReceived -= count;
			}
			Assert.Equal(0, exceptions);
			Assert.True(foxWord.activeSelf);
			Assert.False(catPic.activeSelf || dogPic.activeSelf);
			Assert.Equal(quiz.answerPlaceFormArr[0].position, foxPic.transform.position);
		}

		[Fact]
		public void TheResultPopupShowsTheTotalsAndItsKidsButtonAsksToConfirm()
		{
			GameObject window = Scene.Obj("QuizResult", false);
			EngQuizResultCon popup = window.AddComponent<EngQuizResultCon>();
			popup.scoreTotalLabel = new GameObject("Score").AddComponent<UILabel>();
			popup.getMedalTotalCntLabel = new GameObject("Medals").AddComponent<UILabel>();
			for (int i = 0; i < 3; i++)
				popup.categoryScoreLabelArr[i] = new GameObject("Category" + i).AddComponent<UILabel>();
			popup.confirmGoToKidswattsPopup = Scene.Obj("Confirm", false);
			GameObject kids = Scene.Child(window, "KidsButton");
			kids.AddComponent<UIButton>().onClick.Add(new EventDelegate(popup, "OnClickKidsWattsButton"));

			window.SetActive(true);
			EngineLoop.RunFrames(2);
			Assert.Equal("0", popup.scoreTotalLabel.text);
			Assert.Equal("0", popup.getMedalTotalCntLabel.text);
			Assert.Equal("0%", popup.categoryScoreLabelArr[2].text);

			UICamera.Notify(kids, "OnClick", null);
			Assert.True(popup.confirmGoToKidswattsPopup.activeSelf);
		}
	}
}
