using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Receivers
{
	// The rhythm game's characters are actors; their idle and play loops come by message.
	[Collection("engine")]
	public class LoopActionTests : ContentTest
	{
		[Fact]
		public void TheCharactersIdleUntilTheSongStartsThenAllButTheChildsOnePlayAlong()
		{
			e205W2_GameIndexInfo.gameIndex = new int[] { e205W2_GameIndexInfo.YES_I_CAN, e205W2_GameIndexInfo.NO_I_CANT, e205W2_GameIndexInfo.YES_I_CAN };
			Animator[] anims = new Animator[3];
			GameObject[] chars = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				chars[i] = new GameObject("Char" + i);
				anims[i] = chars[i].AddComponent<Animator>();
				anims[i].SetBool("LoopAction", true);
				chars[i].AddComponent<ActorChar>();
			}
			GameObject go = Scene.Obj("RhythmGame", false);
			e205W2_RythmeGameController game = go.AddComponent<e205W2_RythmeGameController>();
			game.charactors = chars;
			game.playCutscene = Scene.Objs("Intro", 3);
			game.cam = Scene.OrthoCam();
			game.noteCreator = Scene.Obj("NoteCreator");
			game.bgm = Scene.Sound();
			game.endActionItem = Scene.Obj("End");
			go.SetActive(true);
			EngineLoop.RunFrames(1);
			Assert.All(anims, a => Assert.False(a.GetBool("LoopAction")));

			go.SendMessage("ActionStart");
			Assert.True(anims[0].GetBool("LoopAction"));
			Assert.False(anims[1].GetBool("LoopAction"));
			Assert.True(anims[2].GetBool("LoopAction"));
		}
	}
}
