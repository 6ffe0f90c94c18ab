using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 tennis (G1).
	[Collection("engine")]
	public class E301TennisTests : EngineTest
	{
		static GameObject Player(string name, float z, float facing)
		{
			GameObject p = new GameObject(name);
			p.transform.position = new Vector3(0, 0, z);
			p.AddComponent<CharacterController>();
			p.AddComponent<Animator>();
			return p;
		}

		static Transform Form(float z, float facing)
		{
			GameObject f = new GameObject("Form");
			f.transform.position = new Vector3(0, 0, z);
			f.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, facing));
			return f.transform;
		}

		static TennisGameCon_E301_G1 Game(Camera cam)
		{
			TennisGameCon_E301_G1 game = new GameObject("Tennis").AddComponent<TennisGameCon_E301_G1>();
			game.gameCam = game.courtCam = cam;
			game.startScene = Scene.Obj("Start", false);
			game.players = new GameObject[] { Player("Rival", 10, -1), Player("Me", -10, 1) };
			game.playerDummys = new GameObject[] { new GameObject("Dummy0"), new GameObject("Dummy1") };
			game.tennisCourtServeForms = new Transform[] { Form(10, -1), Form(-10, 1) };
			game.tennisCourtMidForms = new Transform[] { Form(5, -1), Form(-5, 1) };
			game.tennisCourtForm = Form(0, 1);
			game.tennisBall = new GameObject("Ball");
			game.tennisBall.AddComponent<Rigidbody>();
			game.tennisBall.AddComponent<SphereCollider>().radius = 0.1f;
			game.tennisNet = Scene.Box("Net", Vector3.zero);
			game.tennisCourt = new GameObject[] { Scene.Box("CourtRival", new Vector3(0, -1, 5)), Scene.Box("CourtMe", new Vector3(0, -1, -5)) };
			game.tennisBallBouncePosSign = Scene.Obj("BounceSign", false);
			game.serveInduceEff = Scene.Obj("ServeInduce", false);
			game.tennisBallAppearEff = Scene.Obj("AppearEff", false);
			game.hitEffs = Scene.Objs("HitEff", 2);
			game.rivalPlayerSwingScenes = Scene.Objs("RivalSwing", 3);
			game.myPlayerSwingScenes = Scene.Objs("MySwing", 3);
			game.hitSound = game.bounceSound = game.activateTouchSound = game.scoreChangeSound = Scene.Sound("Sound");
			game.gameGravity = new Vector3(0, -9.81f, 0);
			game.serveForceScalar = new Vector3(0, 4, 12);
			return game;
		}

		[Fact]
		public void TappingAtTheServeSwingsTheServersRacketAndHitsTheBallOverTheNet()
		{
			Camera cam = Scene.Cam();
			TennisGameCon_E301_G1 game = Game(cam);
			EngineLoop.RunFrames(1);
			Assert.True(game.startScene.activeSelf);

			Scene.End(game.startScene);
			game.SendMessage("ReadyGame");
			Assert.True(game.serveInduceEff.activeSelf);
			Scene.Tap(cam, game.tennisNet, 3);
			Assert.False(game.serveInduceEff.activeSelf);
			Assert.True(game.rivalPlayerSwingScenes[2].activeSelf);	// the serve swing scene

			game.players[0].GetComponent<Animator>().Play("Action");	// what the swing scene plays
			EngineLoop.Run(0.7f);
			Assert.True(game.tennisBallBouncePosSign.activeSelf);
			Assert.True(game.tennisBall.rigidbody.velocity.z < 0);	// towards my side
			Assert.True(game.tennisBallBouncePosSign.transform.position.z < 0);
		}

		[Fact]
		public void MyServeThatBouncesThreeTimesOnTheRivalsSideWinsThePoint()
		{
			Camera cam = Scene.Cam();
			TennisGameCon_E301_G1 game = Game(cam);
			game.offencePlayerIndex = 1;
			game.defencePlayerIndex = 0;
			game.winScore = 1;
			game.myPlayerScoreUIs = Scene.Objs("MyScore", 2);
			game.myPlayerScoreUIs[0].SetActive(true);
			game.rivalPlayerScoreUIs = Scene.Objs("RivalScore", 2);
			game.scoreChangeEff = Scene.Obj("ScoreEff", false);
			game.endScenes = Scene.Objs("End", 2);
			game.tennisCourt[0].GetComponent<BoxCollider>().size = new Vector3(8, 1, 10);
			game.tennisCourt[0].GetComponent<BoxCollider>().material.bounciness = 0.8f;
			game.tennisBall.GetComponent<SphereCollider>().material.bounciness = 0.8f;
			GameObject ground = Scene.Box("Ground", new Vector3(0, -1.5f, 0));
			ground.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
			TennisBallCon_E301_G1 ball = game.tennisBall.AddComponent<TennisBallCon_E301_G1>();
			ball.tennisGameCon = game;
			ball.tennisCourts = game.tennisCourt;
			ball.grounds = new GameObject[] { ground };
			ball.tennisBallMoveEff = Scene.Obj("MoveEff", false);
			EngineLoop.RunFrames(1);
			Scene.End(game.startScene);
			game.SendMessage("ReadyGame");
			Scene.Tap(cam, game.tennisNet, 3);
			game.players[1].GetComponent<Animator>().Play("Action");	// what my serve swing scene plays

			Assert.True(Scene.RunUntil(() => game.endScenes[0].activeSelf, 8f));	// success: my point reached winScore
			Assert.False(game.myPlayerScoreUIs[0].activeSelf);
			Assert.True(game.myPlayerScoreUIs[1].activeSelf);
		}
	}
}
