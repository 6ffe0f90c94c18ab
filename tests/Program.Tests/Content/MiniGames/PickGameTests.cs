using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Instrument choice, rhythm taps, pick the answer, spot the item, draw strokes, maze, OX pick, plant trees.
	[Collection("engine")]
	public class PickGameTests : ContentTest
	{
		[Fact]
		public void OnceTouchOpensTappingTheGuitarChoosesItAndSavesTheChoice()
		{
			Camera cam = Scene.OrthoCam();
			GameObject flute = Scene.Box("fluteIcon", -2f, 0f), guitar = Scene.Box("guitarIcon", 2f, 0f);
			MessageSpy zoom = guitar.AddComponent<MessageSpy>();
			GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
			GameObject go = Scene.Obj("SelectScene", false);
			SelectSceneGameMng select = go.AddComponent<SelectSceneGameMng>();
			select.uiPlane = Scene.Obj("UIPlane");
			select.waitDialog = Scene.Obj("Wait", false);
			select.fluteDialog = Scene.Obj("FluteTalk", false);
			select.guitarDialog = Scene.Obj("GuitarTalk", false);
			select.targetCamera = cam;
			select.gameManager = manager.gameObject;
			go.SetActive(true);
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, guitar);
			Assert.False(select.guitarDialog.activeSelf);

			go.SendMessage("EnableTouch");
			Scene.Tap(cam, guitar);
			Assert.True(select.guitarDialog.activeSelf);
			Assert.Equal(1, manager.selectedMusical);
			Assert.Equal("guitar", PlayerPrefs.GetString("epS201C3_Choice_Music"));
			Assert.Contains("ZoomInOut", zoom.received);

			Scene.Tap(cam, flute);
			Assert.False(select.fluteDialog.activeSelf);
			Assert.Equal("guitar", PlayerPrefs.GetString("epS201C3_Choice_Music"));
		}

		[Fact]
		public void TheLastPickedCharacterPlaysOnTappedNotesAndTheEndItemFollowsTheSong()
		{
			e205W2_GameIndexInfo.gameIndex = new int[] { e205W2_GameIndexInfo.YES_I_CAN, e205W2_GameIndexInfo.NO_I_CANT, e205W2_GameIndexInfo.YES_I_CAN };
			Camera cam = Scene.OrthoCam();
			GameObject note = Scene.Box("Note", 0f, 0f);
			note.tag = "CollisionBox";
			MessageSpy[] chars = new MessageSpy[3];
			for (int i = 0; i < 3; i++)
				chars[i] = new GameObject("Char" + i).AddComponent<MessageSpy>();
			MessageSpy notes = new GameObject("NoteCreator").AddComponent<MessageSpy>();
			GameObject endMarker;
			GameObject go = Scene.Obj("RhythmGame", false);
			e205W2_RythmeGameController game = go.AddComponent<e205W2_RythmeGameController>();
			game.charactors = new GameObject[] { chars[0].gameObject, chars[1].gameObject, chars[2].gameObject };
			game.playCutscene = Scene.Objs("Intro", 3);
			game.cam = cam;
			game.noteCreator = notes.gameObject;
			game.bgm = Scene.Sound();
			game.endActionItem = Scene.Action("End", out endMarker);
			game.bgmTime = 3f;
			go.SetActive(true);
			EngineLoop.RunFrames(1);
			Assert.True(game.playCutscene[1].activeSelf);
			Assert.False(game.playCutscene[0].activeSelf);

			go.SendMessage("ActionStart");
			Scene.Tap(cam, note);
			Assert.Equal(new[] { "PlayAction" }, chars[1].received);
			Assert.Empty(chars[0].received);
			Assert.Equal(new[] { "SetSuccessStep" }, notes.received);

			EngineLoop.Run(2.5f);
			Assert.True(endMarker.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.False(endMarker.activeSelf);
		}

		[Fact]
		public void TappingTheWrongCandidatePlaysTheFailItemAndAfterAPauseTheAnswerPlaysTheAction()
		{
			Camera cam = Scene.OrthoCam();
			GameObject answer = Scene.Box("Apple", -2f, 0f), wrong = Scene.Box("Stone", 2f, 0f);
			GameObject rightMarker, failMarker;
			GameObject go = Scene.Obj("PickGame", false);
			DragAndClickMgr_S101_C1 game = go.AddComponent<DragAndClickMgr_S101_C1>();
			game.startItem = Scene.Obj("Start");
			game.actionItem = Scene.Action("Right", out rightMarker);
			game.failItem = Scene.Action("Wrong", out failMarker);
			game.answerItem = answer;
			game.wrongItem = wrong;
			game.cam = cam;
			go.SetActive(true);
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, wrong);
			EngineLoop.RunFrames(1);
			Assert.False(failMarker.activeSelf);
			Assert.Equal(Vector3.one, wrong.transform.localScale);

			Scene.Tap(cam, answer);
			EngineLoop.RunFrames(1);
			Assert.True(rightMarker.activeSelf);

			EngineLoop.Run(0.6f);
			Scene.Tap(cam, answer);
			EngineLoop.RunFrames(1);
			Assert.False(rightMarker.activeSelf);
		}

		[Fact]
		public void EachRoundTheRightItemPlaysItsSlotsActionAWrongOneItsFailureAndTheLastRoundEnds()
		{
			Camera cam = Scene.OrthoCam();
			GameObject answer = Scene.Box("Cake", 0f, 3f), cup = Scene.Box("Cup", 0f, -3f);
			GameObject[] right = new GameObject[2], fail = new GameObject[2];
			GameObject endMarker;
			GameObject go = Scene.Obj("SpotGame", false);
			SpotCorrectLoadCon_S102_C1 game = go.AddComponent<SpotCorrectLoadCon_S102_C1>();
			game.gameCharacters = new GameObject[0];
			game.gameCharactersOriginPos = new Transform[0];
			game.answerItem = answer;
			game.wrongItems = new GameObject[] { cup };
			game.itemsTransform = new Transform[] { Scene.Obj("Slot0").transform, Scene.Obj("Slot1").transform };
			game.itemsTransform[0].position = new Vector3(-2f, 0f, 0f);
			game.itemsTransform[1].position = new Vector3(2f, 0f, 0f);
			game.actionItems = new GameObject[] { Scene.Action("Right0", out right[0]), Scene.Action("Right1", out right[1]) };
			game.failActionItems = new GameObject[] { Scene.Action("Fail0", out fail[0]), Scene.Action("Fail1", out fail[1]) };
			game.startActionItems = Scene.Objs("Deal", 2);
			game.endActionItem = Scene.Action("End", out endMarker);
			game.gamePlayNum = 2;
			game.cam = cam;
			go.SetActive(true);
			EngineLoop.RunFrames(1);
			Assert.False(answer.activeSelf);

			go.SendMessage("ShowItemArray");
			go.SendMessage("TouchEnable");
			int answerSlot = answer.transform.position.x < 0f ? 0 : 1;
			Scene.Tap(cam, cup);
			EngineLoop.RunFrames(1);
			Assert.False(fail[1 - answerSlot].activeSelf);

			go.SendMessage("TouchEnable");
			Scene.Tap(cam, answer);
			EngineLoop.RunFrames(1);
			Assert.False(right[answerSlot].activeSelf);
			Assert.True(endMarker.activeSelf);

			go.SendMessage("GameRestart");
			go.SendMessage("ShowItemArray");
			go.SendMessage("TouchEnable");
			Scene.Tap(cam, answer);
			EngineLoop.RunFrames(1);
			Assert.False(endMarker.activeSelf);
		}

		[Fact]
		public void StrokesOnThePlaneReactAndAfterEnoughOfThemTheMiddleActionPlaysThenTheNextSceneTrigger()
		{
			Camera cam = Scene.OrthoCam();
			GameObject plane = Scene.Box("DrawPlane", 0f, 0f);
			plane.transform.localScale = new Vector3(6f, 4f, 1f);
			GameObject left = Scene.Obj("Left"), rightPoint = Scene.Obj("Right");
			left.transform.position = new Vector3(-2f, 0f, 0f);
			rightPoint.transform.position = new Vector3(2f, 1f, 0f);
			GameObject reactionMarker, middleMarker, nextMarker;
			GameObject go = Scene.Obj("DrawGame", false);
			DrawGameCon_S102_C2 game = go.AddComponent<DrawGameCon_S102_C2>();
			game.drawNum = 2;
			game.cam = cam;
			game.drawTime01 = 1f;
			game.drawTime02 = 30f;
			game.drawPlane = plane;
			game.startActionItem = Scene.Obj("Start");
			game.reactionItem = Scene.Action("Reaction", out reactionMarker);
			game.middleActionItem = Scene.Action("Middle", out middleMarker);
			game.actionItem = Scene.Action("Next", out nextMarker);
			game.triggerNextScene = Scene.Box("NextButton", 4f, 3f);
			go.SetActive(true);
			EngineLoop.RunFrames(1);

			Scene.DragSlowly(cam, left, rightPoint);
			EngineLoop.RunFrames(1);
			Assert.False(reactionMarker.activeSelf);
			EngineLoop.Run(1.2f);
			Assert.True(middleMarker.activeSelf);

			Scene.DragSlowly(cam, rightPoint, left);
			EngineLoop.RunFrames(1);
			Assert.False(middleMarker.activeSelf);

			Scene.Tap(cam, game.triggerNextScene);
			EngineLoop.RunFrames(1);
			Assert.True(nextMarker.activeSelf);
			go.SendMessage("SetState", "step02");
			Scene.Tap(cam, game.triggerNextScene);
			EngineLoop.RunFrames(1);
			Assert.False(nextMarker.activeSelf);
		}

		[Fact]
		public void Step02EnteredLateWaitsItsOwnIdleTimeBeforeTheNextSceneAction()
		{
			Camera cam = Scene.OrthoCam();
			GameObject nextMarker;
			GameObject go = Scene.Obj("DrawGame", false);
			DrawGameCon_S102_C2 game = go.AddComponent<DrawGameCon_S102_C2>();
			game.drawNum = 2;
			game.cam = cam;
			game.drawTime01 = 1f;
			game.drawTime02 = 1f;
			game.drawPlane = Scene.Box("DrawPlane", 0f, 0f);
			game.startActionItem = Scene.Obj("Start");
			game.reactionItem = Scene.Obj("Reaction");
			game.middleActionItem = Scene.Obj("Middle");
			game.actionItem = Scene.Action("Next", out nextMarker);
			game.triggerNextScene = Scene.Box("NextButton", 4f, 3f);
			go.SetActive(true);
			EngineLoop.RunFrames(1);
			EngineLoop.Run(3f);

			// Three seconds after Start, longer than drawTime02: step02 still waits a full drawTime02 of idle.
			go.SendMessage("SetState", "step02");
			// One frame for StateCheck, and a few more for the action item's own (zero) delay to run out.
			EngineLoop.RunFrames(4);
			Assert.True(nextMarker.activeSelf);

			EngineLoop.Run(1.2f);
			Assert.False(nextMarker.activeSelf);
		}

		[Fact]
		public void AWrongMazeExitHidesItselfAndTheRightOneHidesAllAndPlaysTheEscape()
		{
			Camera cam = Scene.OrthoCam();
			GameObject exit = Scene.Box("Exit", -2f, 0f);
			GameObject[] deadEnds = { Scene.Box("DeadEnd0", 0f, 0f), Scene.Box("DeadEnd1", 2f, 0f) };
			GameObject[] fail = new GameObject[2];
			GameObject escapeMarker;
			GameObject go = Scene.Obj("Maze", false);
			EscapeMaze_S103_C2 maze = go.AddComponent<EscapeMaze_S103_C2>();
			maze.failActionItems = new GameObject[] { Scene.Action("Fail0", out fail[0]), Scene.Action("Fail1", out fail[1]) };
			maze.actionItem = Scene.Action("Escape", out escapeMarker);
			maze.waitItemWaitTime = 30f;
			maze.correctAnswer = exit;
			maze.incorrectAnswers = deadEnds;
			maze.cam = cam;
			go.SetActive(true);
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, exit);
			Assert.True(exit.activeSelf);

			go.SendMessage("SetTouchEnable");
			Scene.Tap(cam, deadEnds[1]);
			EngineLoop.RunFrames(1);
			Assert.False(deadEnds[1].activeSelf);
			Assert.False(fail[1].activeSelf);
			Assert.True(fail[0].activeSelf);
			Scene.Tap(cam, exit);
			Assert.True(exit.activeSelf);

			go.SendMessage("SetTouchEnable");
			Scene.Tap(cam, exit);
			EngineLoop.RunFrames(1);
			Assert.False(exit.activeSelf);
			Assert.False(deadEnds[0].activeSelf);
			Assert.False(escapeMarker.activeSelf);
		}

		[Fact]
		public void AWrongPickHidesItselfWithTheFailTalkAndTheRightOneEndsThePick()
		{
			Camera cam = Scene.OrthoCam();
			OXTouchTarget pie = Scene.Box("Pie", -2f, 0f).AddComponent<OXTouchTarget>();
			OXTouchTarget[] wrong = { Scene.Box("Cup", 0f, 0f).AddComponent<OXTouchTarget>(), Scene.Box("Hat", 2f, 0f).AddComponent<OXTouchTarget>() };
			OXTouchController game = new GameObject("OX").AddComponent<OXTouchController>();
			game.CurrectTouch = pie;
			game.FailTouch = wrong;
			game.Dialog_CurrectTouch = Scene.Obj("Yes", false);
			game.Dialog_FailTouch = Scene.Obj("No", false);
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, wrong[0].gameObject);
			Assert.False(wrong[0].gameObject.activeSelf);
			Assert.True(game.Dialog_FailTouch.activeSelf);
			Scene.Tap(cam, pie.gameObject);
			Assert.True(pie.gameObject.activeSelf);

			EngineLoop.Run(0.6f);
			Scene.Tap(cam, pie.gameObject);
			Assert.False(pie.gameObject.activeSelf);
			Assert.False(wrong[1].gameObject.activeSelf);
			Assert.True(game.Dialog_CurrectTouch.activeSelf);
		}

		[Fact]
		public void TappingATreeChoicePlantsThatTreeInTheHoleSoilCoversItAndTheLastHoleEndsTheGame()
		{
			Camera cam = Scene.OrthoCam();
			GameObject choice = Scene.Box("OakChoice", -3f, 2f);
			GameObject hole = Scene.Obj("Hole");
			hole.transform.position = new Vector3(1f, -1f, 0f);
			GameObject oak = Scene.Obj("Oak");
			Scene.Obj("seedling_soil", false).transform.parent = oak.transform;
			GameObject arrow = Scene.Obj("Arrow");
			new GameObject("ArrowAnim").AddComponent<Animation>().transform.parent = arrow.transform;
			GameObject plantMarker, endMarker;
			GameObject go = Scene.Obj("PlantGame", false);
			PlantTreeGame_S106_C1 game = go.AddComponent<PlantTreeGame_S106_C1>();
			game.startActionItem = Scene.Obj("Start");
			game.waitActionItem = Scene.Obj("Wait");
			game.waitActionDelay = 30f;
			game.actionItem = Scene.Action("Plant", out plantMarker);
			game.endActionItem = Scene.Action("End", out endMarker);
			game.ui_Trees = new GameObject[] { choice };
			game.treePrefabs = new GameObject[] { oak };
			game.reactionChars = new GameObject[0];
			game.arrow = arrow;
			game.holeTransforms = new Transform[] { hole.transform };
			game.seedlingsParent = Scene.Obj("Seedlings").transform;
			game.Sounds = new AudioSource[] { Scene.Sound() };
			game.cam = cam;
			go.SetActive(true);
			EngineLoop.RunFrames(1);
			Assert.Equal(new Vector3(1f, -0.75f, 0f), arrow.transform.position);

			go.SendMessage("SetIsTouchEnable");
			Scene.Tap(cam, choice);
			EngineLoop.RunFrames(1);
			Assert.False(plantMarker.activeSelf);
			Assert.False(arrow.activeSelf);

			EngineLoop.Run(3.5f);
			Transform seedling = game.seedlingsParent.GetChild(0);
			Assert.Equal(hole.transform.position, seedling.position);
			Assert.True(seedling.Find("seedling_soil").gameObject.activeSelf);
			Assert.False(endMarker.activeSelf);
		}
	}
}
