using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 C2-02 pick an item and slide the UI choice.
	[Collection("engine")]
	public class E301PickAndSlideTests : EngineTest
	{
		static E301C202_UICheckItem Choice(string name, bool correct, Transform left, Transform right, Transform origin)
		{
			GameObject go = Scene.Box(name, origin.position);
			go.tag = "TargetPoint";
			go.SetActive(false);
			E301C202_UICheckItem ui = go.AddComponent<E301C202_UICheckItem>();
			ui.bCorrect = correct;
			ui.leftTransform = left;
			ui.rightTransform = right;
			ui.correctTransform = origin;
			ui.successEffect = Scene.Obj(name + "Effect", false);
			return ui;
		}

		[Fact]
		public void PickingAnItemSlidesTwoChoicesApartAndOnlyTheRightOneSucceeds()
		{
			Camera cam = Scene.Cam();
			Transform left = Scene.Point("Left", new Vector3(-2, -2, 10)), right = Scene.Point("Right", new Vector3(2, -2, 10));
			Transform origin = Scene.Point("Origin", new Vector3(0, -4, 10));
			E301C202_ActionItemPlayer player = new GameObject("ActionItemPlayer").AddComponent<E301C202_ActionItemPlayer>();
			player.successActionItem = Scene.Reactor("Success");
			player.failActionItem = Scene.Reactor("Fail");
			player.waitDelayTime = 100f;
			E301C202_ControllerGame game = new GameObject("Controller").AddComponent<E301C202_ControllerGame>();
			E301C202_ControllerSubGame sub = new GameObject("SubGame").AddComponent<E301C202_ControllerSubGame>();
			sub.randomItemIndex = new GameObject("Random").AddComponent<E301C2_RandomItemIndex>();
			sub.randomItemIndex.itemTotalCount = new int[] { 1, 1, 1, 1 };
			sub.guideCutscene = Scene.Objs("Guide", 1);
			sub.ui01 = new GameObject[] { Choice("Right answer", true, left, right, origin).gameObject };
			sub.ui02 = new GameObject[] { Choice("Wrong answer", false, left, right, origin).gameObject };
			sub.guideEffect = Scene.Objs("SubGuideEffect", 1);
			sub.dimWall = Scene.Obj("DimWall", false);
			sub.controller = game.gameObject;
			sub.actionItemPlayer = player.gameObject;
			game.cam = cam;
			game.checkItem = new GameObject[] { Scene.Box("Item", new Vector3(0, 2, 10)) };
			game.checkItem[0].tag = "CollisionBox";
			game.guideEffect = Scene.Objs("GuideEffect", 1);
			game.subGameController = sub.gameObject;
			game.actionItemPlayer = player.gameObject;
			game.pressSound = game.touchActiveSound = Scene.Sound("Sound");
			EngineLoop.RunFrames(1);

			game.SendMessage("ActionStart");
			Assert.True(game.guideEffect[0].activeSelf);
			Scene.Tap(cam, game.checkItem[0], 3);
			Assert.True(sub.guideCutscene[0].activeSelf);
			Assert.True(sub.dimWall.activeSelf);
			Assert.False(game.guideEffect[0].activeSelf);
			EngineLoop.Run(1.2f);
			Assert.Equal(0f, sub.ui01[0].transform.position.x + sub.ui02[0].transform.position.x, 3);	// one left, one right
			Assert.Equal(-2f, sub.ui01[0].transform.position.y, 3);

			Scene.End(sub.guideCutscene[0]);
			game.SendMessage("ActionStart");
			Assert.True(sub.guideEffect[0].activeSelf);
			Scene.Tap(cam, sub.ui02[0], 3);
			Assert.False(player.failActionItem.activeSelf);
			Assert.True(player.successActionItem.activeSelf);
			Scene.Tap(cam, sub.ui01[0], 3);
			Assert.False(player.successActionItem.activeSelf);
			Assert.True(sub.ui01[0].GetComponent<E301C202_UICheckItem>().successEffect.activeSelf);
			EngineLoop.Run(2.5f);
			Assert.False(sub.dimWall.activeSelf);
			Assert.Equal(origin.position, sub.ui01[0].transform.position);
			Assert.True(sub.ui01[0].activeSelf);
		}
	}
}
