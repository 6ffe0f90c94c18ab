using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Level-1 review, shells and food cards (lv1_Review_3rd C1).
	[Collection("engine")]
	public class ShellReviewTests : EngineTest
	{
		static Shell_lv1_Review_3rd_C1 Shell(GameObject shells, float x, string food)
		{
			Shell_lv1_Review_3rd_C1 shell = Scene.Box("shell", x, 0f, null, shells).AddComponent<Shell_lv1_Review_3rd_C1>();
			shell.myEffect = Scene.Obj("Glow", false);
			shell.myAnimaiton = Scene.Objs("OpenClose", 2);
			shell.myFoodCard = Scene.Obj(food);
			shell.myFoodCard.AddComponent<Card_lv1_Review_3rd_C1>().moveSpeed = 0.3f;
			return shell;
		}

		[Fact]
		public void OpeningTwoShellsWithTheAskedFoodSendsBothCardsToTheClam()
		{
			Camera cam = Scene.OrthoCam();
			GameObject shells = Scene.Obj("Shells");
			Shell_lv1_Review_3rd_C1 pie1 = Shell(shells, -3f, "pie"), salad = Shell(shells, 0f, "salad"), pie2 = Shell(shells, 3f, "pie");
			Clam_lv1_Review_3rd_C1 clam = new GameObject("Clam").AddComponent<Clam_lv1_Review_3rd_C1>();
			clam.foodCard = new GameObject[2];
			GameController_SelectShell_lv1_Review_3rd_C1 game = new GameObject("Game").AddComponent<GameController_SelectShell_lv1_Review_3rd_C1>();
			Touch_Controller_Multi touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
			touch.targetCamera = cam;
			touch.game_Controller = game.gameObject;
			touch.dragMode = false;
			game.touchController = touch;
			game.shells = shells.transform;
			game.clam = clam.gameObject;
			game.dialog_Success_Pie = Scene.Objs("SuccessPie", 2);
			game.dialog_Onemore = Scene.Obj("OneMore", false);
			game.switchDragMode = Scene.Obj("DragMode", false);
			game.selectSuccessPosition = new Transform[] { Scene.At(-1f, 3f).transform, Scene.At(1f, 3f).transform };
			game.dragStanByPosition = new Transform[] { Scene.At(-4f, -3f).transform, Scene.At(4f, -3f).transform };
			EngineLoop.RunFrames(1);
			game.SetGoodAnswer("pie");
			game.SetShellEffect("enable");
			Assert.True(pie1.myEffect.activeSelf);

			Scene.Tap(cam, pie1.gameObject);
			EngineLoop.Run(0.7f);
			Assert.True(pie1.GetIsOpend());
			Assert.True(game.dialog_Onemore.activeSelf && game.dialog_Success_Pie[0].activeSelf);

			game.SetShellEffect("enable");
			Scene.Tap(cam, pie2.gameObject);
			EngineLoop.Run(1.7f);
			Assert.True(game.dialog_Success_Pie[1].activeSelf);
			Assert.Equal(new[] { pie1.myFoodCard, pie2.myFoodCard }, clam.foodCard);
			Assert.Equal(new Vector3(4f, -3f, 0f), pie2.myFoodCard.transform.position);
			Assert.False(salad.GetIsOpend());
			Assert.True(game.switchDragMode.activeSelf);
		}
	}
}
