using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Push / pull the cart by dragging (e206 W1).
	[Collection("engine")]
	public class E206CartDragTests : EngineTest
	{
		[Fact]
		public void DraggingFromTheHandleToTheEndPushesTheCartAndTheGuideComesBack()
		{
			Camera cam = Scene.Cam();
			e206_w1_2_game_Controller game = new GameObject("Game").AddComponent<e206_w1_2_game_Controller>();
			game.cam = cam;
			game.dragPosition = Scene.Box("DragStart", new Vector3(-2, 0, 10));
			game.dragPosEnd = Scene.Box("DragEnd", new Vector3(2, 0, 10));
			game.dragFxObject = Scene.Obj("DragFx", false);
			game.cartMoveAction = Scene.Objs("CartMove", 4);
			game.waitSound = Scene.Objs("WaitSound", 2);
			game.pushDragSound = Scene.Obj("PushSound", false);
			game.guideReStart = Scene.Obj("Guide", false);
			game.endAction = Scene.Obj("End", false);
			game.waitActionDelay = 100f;
			EngineLoop.RunFrames(1);

			Vector3 a = cam.WorldToScreenPoint(game.dragPosition.transform.position);
			Vector3 b = cam.WorldToScreenPoint(game.dragPosEnd.transform.position);
			Input.PointerDown(new Vector2(a.x, a.y));
			EngineLoop.RunFrames(2);
			Assert.True(game.isTouchMove);
			Input.PointerMove(new Vector2(b.x, b.y));
			EngineLoop.RunFrames(2);
			Input.PointerUp();
			EngineLoop.RunFrames(2);
			Assert.True(game.cartMoveAction[0].activeSelf);
			Assert.True(game.pushDragSound.activeSelf);
			Assert.False(game.isTouchEnable);

			EngineLoop.Run(3f);
			Assert.False(game.pushDragSound.activeSelf);
			Assert.True(game.guideReStart.activeSelf);
			Assert.True(game.isTouchEnable);
			Assert.False(game.endAction.activeSelf);
		}
	}
}
