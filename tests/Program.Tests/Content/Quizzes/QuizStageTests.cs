using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Quizzes
{
	// The English quiz stage that draws its questions from a pool (EngQuiz_* family).
	[Collection("engine")]
	public class QuizStageTests : EngineTest
	{
		Camera cam;
		EngQuiz_MainController stage;
		EngQuiz_ResultManager result;
		EngQuiz_Question question;
		GameObject rose, tulip;

		void BuildStage()
		{
			cam = Scene.OrthoCam();
			stage = new GameObject("Stage").AddComponent<EngQuiz_MainController>();
			GameObject main = stage.gameObject;
			stage.Cam_UI = cam;
			stage.NoiseEff = Scene.Obj("Noise", false);
			stage.Dialog_StartQuestion = Scene.Cutscene("LetsStart", main, "StartQuestion");
			stage.Dialog_NextQuestion = Scene.Cutscene("NextOne", main, "StartQuestion");
			stage.Dialog_LastQuestion = Scene.Cutscene("LastOne", main, "StartQuestion");
			stage.Dialog_End = Scene.Obj("End", false);
			stage.UI_Panal = Scene.Obj("Panel");
			stage.Pos_Panal_Spawn = Scene.At(0f, 0f).transform;
			stage.Pos_Panal_Hide = Scene.At(0f, -6f).transform;
			stage.Pos_Button = new GameObject[3];
			for (int i = 0; i < 3; i++)
				stage.Pos_Button[i] = Scene.Child(Scene.Child(stage.UI_Panal, "Slot" + i), "Pos" + i, 2f * i - 2f, 0f);
			stage.Obj_DigitNumbers = Scene.Objs("Digit", 6);
			stage.waitMaxTime = 15;
			stage.Obj_TimeOverMark = Scene.Obj("TimeOver");
			stage.originScale_buttons = Vector3.one;
			stage.BulkScale_buttons = new Vector3(1.2f, 1.2f, 1f);
			stage.Snd_Currect = stage.Snd_InCurrect = stage.Snd_ButtonClick = stage.Snd_SwapQuiz = Scene.Sound("Sound");
			stage.Snd_UIPop = stage.Snd_BulkAction = stage.Snd_TimeCount = stage.Snd_Currect;

			question = new GameObject("WhichIsTulip").AddComponent<EngQuiz_Question>();
			question.QuestionID = 650;
			question.myType = EngQuiz_Question.Type.Select_type_OwnerSelect;
			question.Resource_Main = Scene.Obj("Garden", false);
			question.Buttons = new GameObject[] { rose = Scene.Box("Rose", 0f, 0f), tulip = Scene.Box("Tulip", 0f, 0f) };
			rose.SetActive(false);
			tulip.SetActive(false);
			question.Front_Objects = question.Base_Objects = new GameObject[0];
			question.Dialog_StartAction = question.Dialog_EndAction = new GameObject[0];
			question.Dialog_Currect = new GameObject[] { Scene.Cutscene("Great", main, "ReactionSelect") };
			question.Dialog_CurrectReaction = new GameObject[] { Scene.Cutscene("Dance", main, "EndQuiz") };
			question.Dialog_InCurrect = new GameObject[] { Scene.Cutscene("Oops", main, "ReactionSelect") };
			question.Dialog_InCurrectReaction = new GameObject[] { Scene.Cutscene("Shrug", main, "EndQuiz") };
			EngQuiz_Selection selection = new GameObject("TulipSelection").AddComponent<EngQuiz_Selection>();
			selection.index = 1;
			selection.Dialog_Selection = Scene.Cutscene("PickTheTulip");
			selection.Dialog_AnothorSelection = Scene.Cutscene("PickTheTulipAgain");

			EngQuiz_Categorize voca = new GameObject("Voca").AddComponent<EngQuiz_Categorize>();
			voca.MedalIndex = 3;
			voca.Questions = new SecondStepArray[] { new SecondStepArray { Obj = new GameObject[] { question.gameObject } } };
			voca.Selections = new SecondStepArray[] { new SecondStepArray { Obj = new GameObject[] { selection.gameObject } } };
			stage.Quiz_Pool = new GameObject("Pool").AddComponent<EngQuiz_Pool>();
			stage.Quiz_Pool.Categorys = new EngQuiz_Categorize[] { voca };

			result = new GameObject("Result").AddComponent<EngQuiz_ResultManager>();
			result.MainLED = Scene.Led("MainLed");
			result.TableLEDs = new Animator[] { Scene.Led("ChildLed"), Scene.Led("BennyLed"), Scene.Led("TicoLed") };
			result.Action_ActorSuccess = Scene.Objs("ActorYes", 2);
			result.Action_ActorFail = Scene.Objs("ActorNo", 2);
			result.Pos_Buttons = new Transform[] { Scene.At(-3f, 3f).transform, Scene.At(0f, 3f).transform, Scene.At(3f, 3f).transform };
			result.ButtonDestroyDelay = 1f;
			result.NameIndex_PlayerPref = new string[] { "userWin", "bennyWin", "ticoWin" };
			stage.ResultMgr = result;

			EngineLoop.RunFrames(1);
			Assert.True(stage.Dialog_StartQuestion.activeSelf);
			Assert.True(Scene.RunUntil(() => selection.Dialog_Selection.activeSelf, 30f));
			Assert.True(question.Resource_Main.activeSelf && rose.activeSelf && tulip.activeSelf);
		}

		[Fact]
		public void SelectingTheRightPanelButtonCountsItForTheCategoryAndSavesTheWins()
		{
			BuildStage();

			Scene.Tap(cam, tulip);
			Assert.True(question.Dialog_Currect[0].activeSelf);
			Assert.True(result.MainLED.GetBool("Action"));
			Assert.True(result.Action_ActorFail[0].activeSelf && result.Action_ActorFail[1].activeSelf);
			Assert.Equal(new[] { 1 }, stage.QuizCurrect);

			Assert.True(Scene.RunUntil(() => question.Dialog_CurrectReaction[0].activeSelf, 2f));
			Assert.True(Scene.RunUntil(() => stage.Dialog_End.activeSelf, 5f));
			Assert.False(question.Resource_Main.activeSelf);
			Assert.False(tulip.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("userWin"));
			Assert.Equal(0, PlayerPrefs.GetInt("bennyWin") + PlayerPrefs.GetInt("ticoWin"));
		}

		[Fact]
		public void LettingTheTimeLimitRunOutCountsDownAndCountsItWrong()
		{
			BuildStage();

			Assert.True(Scene.RunUntil(() => stage.Obj_DigitNumbers[5].activeSelf, 15f));
			Assert.True(Scene.RunUntil(() => stage.Obj_DigitNumbers[0].activeSelf, 6f));
			Assert.True(Scene.RunUntil(() => question.Dialog_InCurrect[0].activeSelf, 2f));
			Assert.False(stage.Obj_DigitNumbers[0].activeSelf);

			Assert.True(Scene.RunUntil(() => stage.Dialog_End.activeSelf, 5f));
			Assert.Equal(new[] { 0 }, stage.QuizCurrect);
			Assert.Equal(0, PlayerPrefs.GetInt("userWin"));
			Assert.Equal(1, PlayerPrefs.GetInt("bennyWin") + PlayerPrefs.GetInt("ticoWin"));
		}

		[Fact]
		public void GroupCrossShuffleGivesEveryQuestionOfEveryGroupADifferentSelectionOfItsGroup()
		{
			EngQuiz_Categorize voca = new GameObject("Voca").AddComponent<EngQuiz_Categorize>();
			voca.EnableSuff = true;
			voca.groupCrossSuff = true;
			EngQuiz_Question[][] questions = new EngQuiz_Question[2][];
			EngQuiz_Selection[][] selections = new EngQuiz_Selection[2][];
			voca.Questions = new SecondStepArray[2];
			voca.Selections = new SecondStepArray[2];
			for (int g = 0; g < 2; g++)
			{
				questions[g] = new EngQuiz_Question[2];
				selections[g] = new EngQuiz_Selection[2];
				voca.Questions[g] = new SecondStepArray { Obj = new GameObject[2] };
				voca.Selections[g] = new SecondStepArray { Obj = new GameObject[2] };
				for (int n = 0; n < 2; n++)
				{
					questions[g][n] = new GameObject("Question" + g + n).AddComponent<EngQuiz_Question>();
					selections[g][n] = new GameObject("Selection" + g + n).AddComponent<EngQuiz_Selection>();
					voca.Questions[g].Obj[n] = questions[g][n].gameObject;
					voca.Selections[g].Obj[n] = selections[g][n].gameObject;
				}
			}
			EngineLoop.RunFrames(1);

			// Four questions in all, more than the two selections of the first group.
			for (int g = 0; g < 2; g++)
			{
				foreach (EngQuiz_Question q in questions[g])
				{
					Assert.NotNull(q.mySelection);
					Assert.Contains(q.mySelection, selections[g]);
				}
				Assert.NotSame(questions[g][0].mySelection, questions[g][1].mySelection);
			}
		}

		[Fact]
		public void TappingTheRightButtonAfterTheTimeRanOutCountsNoSecondResult()
		{
			BuildStage();

			Assert.True(Scene.RunUntil(() => question.Dialog_InCurrect[0].activeSelf, 23f));
			Scene.Tap(cam, tulip);
			Assert.False(question.Dialog_Currect[0].activeSelf);

			Assert.True(Scene.RunUntil(() => stage.Dialog_End.activeSelf, 5f));
			Assert.Equal(new[] { 0 }, stage.QuizCurrect);
			Assert.Equal(0, PlayerPrefs.GetInt("userWin"));
		}
	}
}
