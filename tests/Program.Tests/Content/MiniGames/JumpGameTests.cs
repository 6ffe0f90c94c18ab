using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Jump-to-the-music walk, glacier jump, gift-sack jump, stepping-stone pattern.
	[Collection("engine")]
	public class JumpGameTests : ContentTest
	{
		[Fact]
		public void TheFriendsWalkToTheEndATapOnTheGroundJumpsAndTheNextSceneFollowsTheSong()
		{
			Camera cam = Scene.OrthoCam();
			GameObject ground = Scene.Box("BGPlane", 0f, 0f);
			ground.transform.position = new Vector3(0f, 0f, 5f);
			ground.transform.localScale = new Vector3(40f, 20f, 1f);
			ActorChar pritevio = new GameObject("Pritevio").AddComponent<ActorChar>();
			ActorChar boots = new GameObject("Boots").AddComponent<ActorChar>();
			boots.transform.position = new Vector3(-1f, 0f, 0f);
			GameObject go = Scene.Obj("JumpGame", false);
			Controller_JumpGame game = go.AddComponent<Controller_JumpGame>();
			game.actor_Pritevio = pritevio;
			game.actor_Boots = boots;
			game.obj_Cam = cam.gameObject;
			game.ui_Camera = cam;
			game.pos_End = Scene.Obj("End").transform;
			game.pos_End.position = new Vector3(6f, 0f, 0f);
			game.sound_MoveSong = Scene.Song(8f);
			game.sound_Jump = game.sound_CatchStar = game.sound_MusicInstrument = Scene.Sound();
			game.preUfo = Scene.Obj("Ufo").transform;
			game.tutorial_Hand = Scene.Obj("Hand");
			game.tutorial_Pos01 = game.tutorial_Pos02 = game.tutorial_Pos03 = Scene.Obj("HandPos").transform;
			game.stars = new GameObject[0];
			game.next_SceneName = "S101_chapter3";
			go.SetActive(true);

			// The tutorial hand jumps twice; the walk goes on from each landing until the end point.
			EngineLoop.Run(7f);
			Assert.Equal(game.pos_End.position, pritevio.transform.position);
			Assert.True(game.sound_MoveSong.isPlaying);

			Input.Tap(Scene.Screen(cam, ground));
			EngineLoop.RunFrames(6);
			Assert.True(pritevio.transform.position.y > 0.3f);

			EngineLoop.Run(2f);
			Assert.False(game.sound_MoveSong.isPlaying);
			Assert.Equal("", Application.loadedLevelName);
			EngineLoop.Run(4f);
			Assert.Equal("S101_chapter3", Application.loadedLevelName);
		}

		static GameObject Piece(string name, float x, params GameObject[] reachableFrom)
		{
			GameObject go = Scene.Box(name, x, 0f);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<piece>().PossibleGlacierJump = reachableFrom;
			return go;
		}

		[Fact]
		public void DiegoJumpsOntoTheTappedIceAndAPieceOutOfReachOnlyPlaysTheFailSound()
		{
			Camera cam = Scene.OrthoCam();
			GameObject first = Piece("piece00", -2f);
			GameObject far = Piece("piece03", 2f, Piece("piece01", 4f));
			GameObject mgr = new GameObject("GlacierGame");
			GlacierJumpController game = mgr.AddComponent<GlacierJumpController>();
			GameObject diego = new GameObject("Diego");
			diego.AddComponent<AudioSource>();
			jump jumper = diego.AddComponent<jump>();
			jumper.core = Scene.Obj("Core");
			jumper.core.transform.parent = diego.transform;
			jumper.gameMgr = mgr;
			jumper.successTalk = Scene.Objs("GoodTalk", 1);
			jumper.failTalk = Scene.Objs("FailTalk", 1);
			game.targetCamera = cam;
			game.OuterDiego = diego;
			game.InnerDiego = jumper.core;
			game.waitTalk = Scene.Objs("WaitTalk", 1);
			game.touchGuideHand = Scene.Objs("Hand", 1);
			game.soundFail = Scene.Obj("FailSound", false);
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, first);
			EngineLoop.Run(0.8f);
			Assert.Equal(new Vector3(-2f, 0.3f, 0f), diego.transform.position);
			Assert.True(jumper.successTalk[0].activeSelf);
			Assert.True(game.touchGuideHand[0].activeSelf);
			Assert.Same(first, game.nowGlacier);

			Scene.Tap(cam, far);
			EngineLoop.Run(0.8f);
			Assert.True(game.soundFail.activeSelf);
			Assert.Same(first, game.nowGlacier);
			Assert.Equal(new Vector3(-2f, 0.3f, 0f), diego.transform.position);
		}

		[Fact]
		public void TheGiftJumpsIntoTheSackWhichSwellsAndTheLastGiftEndsTheGame()
		{
			s201C1GameManager mgr = new GameObject("GiftGame").AddComponent<s201C1GameManager>();
			GameObject endMarker;
			mgr.goalGiftCount = 1;
			mgr.endActionItem = Scene.Action("End", out endMarker);
			GameObject sack = Scene.Obj("Sack");
			sack.transform.position = new Vector3(3f, 0f, 0f);
			GameObject gift = new GameObject("Gift");
			gift.AddComponent<AudioSource>();
			selfBehavior jumper = gift.AddComponent<selfBehavior>();
			jumper.core = Scene.Obj("Core");
			jumper.core.transform.parent = gift.transform;
			jumper.endEffect = Scene.Obj("Pop", false);
			jumper.gameManager = mgr.gameObject;
			jumper.giftSack = sack;
			EngineLoop.RunFrames(1);

			gift.SendMessage("playJump");
			EngineLoop.Run(1.6f);
			Assert.Equal(new Vector3(3f, 0.2f, 0f), gift.transform.position);
			Assert.Equal(1, mgr.successGiftCount);
			Assert.True(jumper.endEffect.activeSelf);
			Assert.False(endMarker.activeSelf);

			EngineLoop.Run(1f);
			Assert.False(gift.activeSelf);
			Assert.Equal(new Vector3(2f, 2f, 2f), sack.transform.localScale);
		}
	
		static s201C2_SteppingStoneObject Stone(GameObject stones, string name, float x, float y)
		{
			GameObject go = Scene.Box(name, x, y);
			go.transform.parent = stones.transform;
			go.AddComponent<AudioSource>();
			s201C2_SteppingStoneObject stone = go.AddComponent<s201C2_SteppingStoneObject>();
			stone.figure = Scene.Objs(name + "Figure", 3);
			foreach (GameObject f in stone.figure)
				f.transform.parent = go.transform;
			return stone;
		}

		[Fact]
		public void AfterTheGuidedHopsTheStoneThatContinuesThePatternLeadsToTheEndAndAWrongShapeShakes()
		{
			Camera cam = Scene.OrthoCam();
			GameObject stones = new GameObject("Stones");
			s201C2_SteppingStoneObject[] path = new s201C2_SteppingStoneObject[4];
			for (int i = 0; i < 4; i++)
				path[i] = Stone(stones, "ss" + i + "1", -4f + i, -2f);
			s201C2_SteppingStoneObject next = Stone(stones, "ss70", 1f, 1f), wrong = Stone(stones, "ss71", 3f, 1f), end = Stone(stones, "ssEnd", 2f, 3f);
			for (int i = 0; i < 3; i++)
			{
				path[i].isAutoJumpMode = true;
				path[i].autoJumpPosition = path[i + 1].gameObject;
			}
			path[3].ableToJumpFigure = new GameObject[] { next.gameObject };
			next.ableToJumpFigure = wrong.ableToJumpFigure = new GameObject[] { path[3].gameObject };
			next.isAutoJumpMode = true;
			next.autoJumpPosition = end.gameObject;
			s201C2_SteppingStoneMng mng = stones.AddComponent<s201C2_SteppingStoneMng>();
			mng.ss01 = path[0].gameObject; mng.ss11 = path[1].gameObject; mng.ss21 = path[2].gameObject; mng.ss31 = path[3].gameObject;
			mng.icon01 = Scene.Obj("Icon1"); mng.icon02 = Scene.Obj("Icon2"); mng.icon03 = Scene.Obj("Icon3"); mng.icon04 = Scene.Obj("Icon4");
			foreach (GameObject icon in new GameObject[] { mng.icon01, mng.icon02, mng.icon03, mng.icon04 })
				icon.AddComponent<s201C2_OnceZoomInOut>();
			GameObject[] endings = Scene.Objs("Ending", 6);
			mng.endingDialog01 = endings[0]; mng.endingDialog10 = endings[1]; mng.endingDialog02 = endings[2];
			mng.endingDialog20 = endings[3]; mng.endingDialog12 = endings[4]; mng.endingDialog21 = endings[5];

			GameObject dog = new GameObject("Frog");
			s201C2_Jump jumper = dog.AddComponent<s201C2_Jump>();
			jumper.core = Scene.Obj("Core");
			jumper.core.AddComponent<Animator>();
			s201C2_GameMng game = new GameObject("StoneGame").AddComponent<s201C2_GameMng>();
			jumper.gameMng = game.gameObject;
			jumper.steppingStoneMng = stones;
			jumper.dialogCircle = Scene.Obj("Circle", false); jumper.dialogSquare = Scene.Obj("Square", false);
			jumper.dialogTriangle = Scene.Obj("Triangle", false); jumper.dialogSuccess = Scene.Obj("Good", false);
			game.targetCamera = cam;
			game.OuterCamera = cam.gameObject;
			game.babyDog = dog;
			game.SteppingStoneManager = stones;
			game.startFigure = path[0].gameObject;
			game.WhereToGoDialog = Scene.Obj("WhereToGo", false);
			game.dialogFail = Scene.Obj("Fail", false);
			game.dialogWait = Scene.Obj("Wait", false);
			game.finishSE = Scene.Obj("FinishSound", false);
			game.figure_Type_Dialog = Scene.Objs("ShapeTalk", 3);
			game.uiEffecter = new GameObject("UIEffect").AddComponent<s201C2_UIEffect>().gameObject;
			game.uiEffecter.GetComponent<s201C2_UIEffect>().effect = Scene.Objs("Effect", 3);
			EngineLoop.RunFrames(1);
			wrong.myType = 3 - mng.patternFigureINT[0] - mng.patternFigureINT[1];

			game.SendMessage("TutorialAutoJump");
			EngineLoop.Run(14f);
			Assert.Same(path[3].gameObject, game.GetNowFigure());
			Assert.True(game.WhereToGoDialog.activeSelf);
			Assert.False(game.GetTutorialMode());

			Scene.Tap(cam, wrong.gameObject);
			Assert.True(game.dialogFail.activeSelf);
			Assert.Same(path[3].gameObject, game.GetNowFigure());

			// A wrong shape leaves the frog where it is and touch open.
			Scene.Tap(cam, next.gameObject);
			EngineLoop.Run(5f);
			Assert.Same(end.gameObject, game.GetNowFigure());
			Assert.Equal(new Vector3(2f, 0f, 0f), dog.transform.position);
			Assert.True(game.finishSE.activeSelf);
			Assert.Single(System.Array.FindAll(endings, e => e.activeSelf));
		}
}
}
