using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Choose the character who can (e205 W2 select).
	[Collection("engine")]
	public class E205SelectTests : EngineTest
	{
		[Fact]
		public void EachTappedCharacterShowsWhatItCanAndTheLastOneCannot()
		{
			Camera cam = Scene.Cam();
			e205W2_SimpleSelectGame game = new GameObject("Game").AddComponent<e205W2_SimpleSelectGame>();
			game.cam = cam;
			game.startActionItem = Scene.Reactor("Start");
			game.waitActionItem = Scene.Reactor("Wait");
			game.waitDelayTime = 100f;
			game.touchSound = Scene.Sound("Touch");
			game.checkItem = new GameObject[3];
			game.successActionItem = new GameObject[3];
			game.touchWaitEffect = Scene.Objs("Guide", 3);
			for (int i = 0; i < 3; i++)
			{
				game.checkItem[i] = Scene.Box("Char" + i, new Vector3(i * 3 - 3, 0, 10));
				game.checkItem[i].tag = "Player";
				game.successActionItem[i] = Scene.Reactor("Success" + i);
			}
			game.ResetEpisodeGame();
			EngineLoop.RunFrames(2);
			Assert.False(game.startActionItem.activeSelf);

			int[] order = { 2, 0, 1 };
			foreach (int pick in order)
			{
				game.SendMessage("TouchEnable");	// the previous action's last step
				Assert.True(game.touchWaitEffect[pick].activeSelf);
				Scene.Tap(cam, game.checkItem[pick], 3);
				Assert.False(game.successActionItem[pick].activeSelf);
				Assert.False(game.touchWaitEffect[pick].activeSelf);
			}
			Assert.Equal(new int[] { e205W2_GameIndexInfo.YES_I_CAN, e205W2_GameIndexInfo.NO_I_CANT, e205W2_GameIndexInfo.YES_I_CAN }, e205W2_GameIndexInfo.gameIndex);

			game.startActionItem = null;	// the last scene has no start action: the game starts over
			game.ResetEpisodeGame();
			EngineLoop.RunFrames(2);
			Assert.Equal("episode_e205_w2_bridge", Application.loadedLevelName);
			Assert.Equal(new int[3], e205W2_GameIndexInfo.gameIndex);
		}
	}
}
