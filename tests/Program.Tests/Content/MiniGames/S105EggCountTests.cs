using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Count the eggs (s105c1).
	[Collection("engine")]
	public class S105EggCountTests : EngineTest
	{
		[Fact]
		public void TappingTheFiveEggsCountsThemInTapOrderThenTheCompletionDialogShows()
		{
			Camera cam = Scene.Cam();
			TouchController_s105c1 game = new GameObject("Game").AddComponent<TouchController_s105c1>();
			game.cam = cam;
			game.Eff_EggEnables = Scene.Objs("Egg", 5);
			game.Eff_Numbers = Scene.Objs("Number", 5);
			game.Dialog_Numbers = Scene.Objs("Dialog", 5);
			game.GuideHand = Scene.Obj("Hand", false);
			game.Dialog_complete = Scene.Obj("Complete", false);
			game.snd_preTouch = game.snd_touch = Scene.Sound("Sound");
			GameObject[] eggs = new GameObject[5];
			for (int i = 0; i < 5; i++)
				eggs[i] = Scene.Box("guide_egg_00" + (i + 1), new Vector3(i * 2 - 4, 0, 10));
			EngineLoop.Run(0.6f);
			Assert.True(game.GuideHand.activeSelf);

			Scene.Tap(cam, eggs[2], 3);
			Assert.True(game.Eff_EggEnables[2].activeSelf);
			Assert.False(game.GuideHand.activeSelf);
			Scene.Tap(cam, eggs[4], 3);	// locked while the count plays
			Assert.False(game.Eff_EggEnables[4].activeSelf);
			EngineLoop.Run(1.3f);
			Assert.True(game.Dialog_Numbers[0].activeSelf);
			EngineLoop.Run(1.6f);
			Assert.True(game.GuideHand.activeSelf);
			Assert.False(game.Eff_Numbers[0].activeSelf);

			foreach (int egg in new int[] { 2, 0, 1, 3, 4 })
			{
				Scene.Tap(cam, eggs[egg], 3);
				EngineLoop.Run(3f);
			}
			Assert.True(game.Dialog_Numbers[4].activeSelf);
			EngineLoop.Run(0.5f);
			Assert.True(game.Dialog_complete.activeSelf);
			Assert.False(game.GuideHand.activeSelf);
		}
	}
}
