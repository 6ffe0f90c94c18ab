using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Bees into hives.
	[Collection("engine")]
	public class BeesIntoHivesTests : EngineTest
	{
		internal static Hive MakeHive(string letter, float x)
		{
			Hive hive = Scene.Box("Hive" + letter, x, 2f).AddComponent<Hive>();
			hive.myChar = letter;
			hive.waitTime = 100f;
			hive.ActionChild = Scene.Obj("Reaction" + letter);
			hive.snd_action = Scene.Sound();
			hive.Eff_right_01 = Scene.Obj("Heart" + letter, false);
			hive.Eff_right_02 = Scene.Obj("Honey" + letter, false);
			return hive;
		}

		[Fact]
		public void ABeeDroppedOnAnotherHiveFliesBackAndOnItsOwnHiveIsWelcomed()
		{
			Camera cam = Scene.OrthoCam();
			Hive hiveA = MakeHive("A", -3f), hiveB = MakeHive("B", 3f);
			Bee bee = Scene.Box("BeeA", 0f, -3f).AddComponent<Bee>();
			bee.myChar = "A";
			bee.touchDialog = bee.dialog = Scene.Obj("BeeTalk", false);
			bee.rightDialog = Scene.Obj("BeeThanks", false);
			bee.Eff_Bee_Moving = Scene.Obj("Wings", false);
			bee.endMovePos = Scene.At(-3f, 6f).transform;
			Scene.Box("bee_sellpot", 0f, -3.8f, null, bee.gameObject);
			BeeGameController game = new GameObject("Game").AddComponent<BeeGameController>();
			game.targetCamera = cam;
			game.hives = new Hive[] { hiveA, hiveB };
			game.startDialog = game.endingDialog = Scene.Obj("Dialog", false);
			game.missDialog = Scene.Obj("Miss", false);
			game.GuideTouch = game.Eff_touch = Scene.Obj("Guide", false);
			game.snd_touch = game.snd_dragStart = game.snd_dragIng = game.snd_dragEnd = game.snd_Right = game.snd_Fail = Scene.Sound();
			EngineLoop.RunFrames(1);

			Scene.Drag(cam, bee.gameObject, hiveB.gameObject);
			Assert.True(game.missDialog.activeSelf);
			EngineLoop.Run(1.6f);
			Assert.Equal(new Vector3(0f, -3f, 0f), bee.transform.position);
			Assert.True(bee.collider.enabled);

			Scene.Drag(cam, bee.gameObject, hiveA.gameObject);
			Assert.True(hiveA.Eff_right_01.activeSelf && bee.rightDialog.activeSelf);
			EngineLoop.Run(2.1f);
			Assert.True(hiveA.Eff_right_02.activeSelf);
			Assert.False(hiveB.Eff_right_01.activeSelf);
			EngineLoop.Run(2f);
			Assert.False(bee.gameObject.activeSelf);
		}
	}
}
