using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Alphabet bubble cannon (e211 W4).
	[Collection("engine")]
	public class BubbleCannonTests : EngineTest
	{
		static readonly string[] Letters = { "A", "B" };

		[Fact]
		public void TheTappedLetterIsShotAtTheAskedBubbleAndOnlyItsOwnLetterFreesIt()
		{
			Camera cam = Scene.Cam(Vector3.zero);
			e211_W4_DialogManager dialogs = new GameObject("DialogManager").AddComponent<e211_W4_DialogManager>();
			dialogs.CS_Fail = new[] { Scene.Obj("CS_Fail", false) };
			e211_W4_BubbleManager bubbles = new GameObject("BubbleManager").AddComponent<e211_W4_BubbleManager>();
			e211_W4_Cannon cannon = new GameObject("Cannon").AddComponent<e211_W4_Cannon>();
			cannon.LoadedPoint = Scene.Point("Loaded", new Vector3(0, -3, 10)).gameObject;
			cannon.BallMoveTime = 0.5f;
			bubbles.BubbleObjs = new GameObject[2];
			bubbles.CS_GuideBubbleNames = Scene.Objs("CS_GuideName", 2);
			bubbles.CS_Alphabets = Scene.Objs("CS_Alphabet", 2);
			bubbles.CS_Clear = Scene.Obj("CS_Clear", false);
			bubbles.TouchHandObjs = Scene.Objs("TouchHand", 2);
			cannon.BallObjs = new GameObject[2];
			cannon.TargetObjs = bubbles.BubbleObjs;
			e211_W4_Alphabet[] letters = new e211_W4_Alphabet[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject bubble = Scene.Box("Bubble_" + Letters[i], new Vector3(i * 6 - 3, 3, 10));
				bubble.GetComponent<BoxCollider>().isTrigger = true;
				e211_W4_Bubble b = bubble.AddComponent<e211_W4_Bubble>();
				b.BubbleObj = new GameObject("BubbleSkin" + i);
				b.FreeCharObj = Scene.Obj("FreeChar" + i, false);
				b.CS_Success = Scene.Obj("CS_Success" + i, false);
				b.DialogManager = dialogs.gameObject;
				b.strColliderObjName = Letters[i];
				bubbles.BubbleObjs[i] = bubble;
				GameObject ball = Scene.Box("Shot_" + Letters[i], Vector3.zero);
				ball.tag = "CollisionBox";
				ball.AddComponent<Rigidbody>().isKinematic = true;
				ball.AddComponent<e211_W4_Ball>().Eff_Fail = Scene.Obj("FailBurst", false);
				ball.SetActive(false);
				cannon.BallObjs[i] = ball;
				GameObject letter = Scene.Box("Letter_" + Letters[i], new Vector3(i * 4 - 2, -3, 10));
				letter.tag = "TouchAble";
				letters[i] = letter.AddComponent<e211_W4_Alphabet>();
				letters[i].CS_Select = Scene.Obj("CS_Select" + i, false);
			}
			e211_W4_GameManager game = new GameObject("GameManager").AddComponent<e211_W4_GameManager>();
			game.TouchCamera = cam;
			game.DialogManager = dialogs.gameObject;
			game.TouchEffManager = bubbles.gameObject;
			EngineLoop.RunFrames(1);
			bubbles.ReadyGame();
			game.GameStart();

			for (int step = 0; step < 2; step++)
			{
				bubbles.NextStep();
				int asked = bubbles.CurrentIndex;
				Assert.True(bubbles.CS_GuideBubbleNames[asked].activeSelf);
				Scene.Tap(cam, letters[1 - asked].gameObject, 3);	// the wrong letter
				Assert.True(letters[1 - asked].CS_Select.activeSelf);
				Shoot(cannon, 1 - asked, asked);	// what the select cutscene does
				Assert.True(dialogs.CS_Fail[0].activeSelf);
				Assert.NotNull(GameObject.Find("FailBurst(Clone)"));
				Assert.True(bubbles.BubbleObjs[asked].GetComponent<e211_W4_Bubble>().BubbleObj.activeSelf);
				dialogs.CS_Fail[0].SetActive(false);

				Scene.Tap(cam, letters[asked].gameObject, 3);
				Shoot(cannon, asked, asked);
				e211_W4_Bubble bubble = bubbles.BubbleObjs[asked].GetComponent<e211_W4_Bubble>();
				Assert.False(dialogs.CS_Fail[0].activeSelf);
				Assert.False(bubble.BubbleObj.activeSelf);
				Assert.True(bubble.CS_Success.activeSelf);
				bubbles.ClearStep();	// the success cutscene's end
				Assert.True(bubble.FreeCharObj.activeSelf);
				Assert.False(bubbles.BubbleObjs[asked].activeSelf);
			}
			bubbles.NextStep();
			Assert.True(bubbles.CS_Clear.activeSelf);
		}

		static void Shoot(e211_W4_Cannon cannon, int ball, int target)
		{
			cannon.SetBallObj(ball.ToString());
			cannon.SetTarget(target.ToString());
			cannon.ShotBall();
			EngineLoop.Run(1f);
			Assert.Null(GameObject.Find("Shot_" + Letters[ball] + "(Clone)"));	// it burst on the bubble
		}
	}
}
