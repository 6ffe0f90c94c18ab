using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 C7 zoom-in find.
	[Collection("engine")]
	public class E301ZoomFindTests : EngineTest
	{
		static E301C7_GameItem Card(string name, bool correct, float x)
		{
			GameObject go = Scene.Box(name, new Vector3(x, 0, 10));
			go.tag = "CollisionBox";
			E301C7_GameItem item = go.AddComponent<E301C7_GameItem>();
			item.bCorrect = correct;
			item.successEff = Scene.Obj(name + "Eff", false);
			item.animationTarget = go.AddComponent<Animation>();
			item.animationName = "Pull";
			item.animationDelayTime = 0.5f;
			return item;
		}

		[Fact]
		public void TappingTheNamedCardPullsItAndZoomsInWhileAWrongCardOnlyFails()
		{
			Camera cam = Scene.Cam();
			E301C7_ActionItemPlayer player = new GameObject("ActionItemPlayer").AddComponent<E301C7_ActionItemPlayer>();
			player.startActionItem = Scene.Reactor("Start");
			player.successActionItem = Scene.Reactor("Success");
			player.failActionItem = Scene.Reactor("Fail");
			player.endActionItem = Scene.Reactor("End");
			player.waitActionItem = Scene.Reactor("Wait");
			player.waitDelayTime = 100f;
			E301C7_ControllerGame game = new GameObject("Game").AddComponent<E301C7_ControllerGame>();
			game.gameCam = cam;
			game.showCam = new GameObject("ShowCam").AddComponent<Camera>();
			game.actionItemPlayer = player.gameObject;
			game.touchInduceEff = Scene.Obj("TouchInduce", false);
			game.camOriginForm = Scene.Point("Origin", Vector3.zero);
			game.camZoomForms = new Transform[] { Scene.Point("Zoom0", new Vector3(2, 0, 7)) };
			game.camMoveSound = Scene.Sound("CamMove");
			game.totalGameCount = 1;
			E301C7_GameItem wrong = Card("Dog", false, -2), right = Card("Cat", true, 2);
			EngineLoop.RunFrames(2);
			Assert.False(player.startActionItem.activeSelf);

			game.SendMessage("ActionStart");
			Assert.True(game.touchInduceEff.activeSelf);
			Scene.Tap(cam, wrong.gameObject, 3);
			Assert.False(player.failActionItem.activeSelf);
			Assert.False(wrong.successEff.activeSelf);
			Scene.Tap(cam, right.gameObject, 3);
			Assert.False(player.successActionItem.activeSelf);
			Assert.True(right.successEff.activeSelf);
			Assert.False(game.touchInduceEff.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.True(right.animationTarget.isPlaying);

			game.SendMessage("ZoomInItem");	// the success action's step
			EngineLoop.Run(1.2f);
			Assert.True(game.camZoomForms[0].position == game.showCam.transform.position);
			game.SendMessage("GameStart");
			EngineLoop.RunFrames(2);
			Assert.False(player.endActionItem.activeSelf);
		}
	}
}
