using UnityEngine;
using Xunit;

namespace Program.Tests.Content.Receivers
{
	// A tapped note makes the child's character, an actor, play its action.
	[Collection("engine")]
	public class PlayActionTests : ContentTest
	{
		[Fact]
		public void ATappedNoteMakesTheChildsCharacterPlayItsAction()
		{
			e205W2_GameIndexInfo.gameIndex = new int[] { e205W2_GameIndexInfo.YES_I_CAN, e205W2_GameIndexInfo.NO_I_CANT, e205W2_GameIndexInfo.YES_I_CAN };
			Camera cam = Scene.OrthoCam();
			GameObject note = Scene.Box("Note", 0f, 0f, "CollisionBox");
			GameObject[] chars = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				chars[i] = new GameObject("Char" + i);
				chars[i].AddComponent<Animator>();
				chars[i].AddComponent<ActorChar>();
			}
			GameObject go = Scene.Obj("RhythmGame", false);
			e205W2_RythmeGameController game = go.AddComponent<e205W2_RythmeGameController>();
			game.charactors = chars;
			game.playCutscene = Scene.Objs("Intro", 3);
			game.cam = cam;
			game.noteCreator = Scene.Obj("NoteCreator");
			game.bgm = Scene.Sound();
			game.endActionItem = Scene.Obj("End");
			go.SetActive(true);
			EngineLoop.RunFrames(1);

			go.SendMessage("ActionStart");
			Scene.Tap(cam, note);

			Assert.True(chars[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PlayAction"));
			Assert.False(chars[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PlayAction"));
		}
	}
}
