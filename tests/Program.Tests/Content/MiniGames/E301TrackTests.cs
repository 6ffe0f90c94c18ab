using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// English level-3 board track with dice.
	[Collection("engine")]
	public class E301TrackTests : EngineTest
	{
		[Fact]
		public void AFlickedDiceJumpsUpSpinsAndLandsBackOnTheChosenFace()
		{
			GameObject dice = new GameObject("Dice");
			dice.transform.position = new Vector3(1, 0, 5);
			DiceController_e_lv3 roll = dice.AddComponent<DiceController_e_lv3>();
			roll.tailEff = Scene.Obj("Tail", false);
			roll.moveUp = Scene.Point("Up", new Vector3(1, 3, 5));
			roll.gameCon = new GameObject("TrackCon");
			roll.diceMoveTime = 1f;
			roll.rotateX = 2;
			EngineLoop.RunFrames(1);

			roll.SetDiceNumber(5);
			dice.SendMessage("DiceEvent");
			EngineLoop.Run(0.5f);
			Assert.True(roll.tailEff.activeSelf);
			Assert.True(dice.transform.position.y > 2.5f);
			Assert.True(dice.transform.localScale.x > 1.1f);

			EngineLoop.Run(0.7f);
			Assert.False(roll.tailEff.activeSelf);
			Assert.Equal(new Vector3(1, 0, 5), dice.transform.position);
			Assert.Equal(1f, dice.transform.localScale.x, 3);
			Assert.True(Quaternion.Angle(Quaternion.Euler(90, 0, 0), dice.transform.localRotation) < 0.1f);
		}
	}
}
