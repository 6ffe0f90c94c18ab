using UnityEngine;
using Xunit;

namespace Program.Tests.Engine
{
	[Collection("engine")]
	public class TweenTests : EngineTest
	{
		[Fact]
		public void MoveObjectActionBringsItsObjectToTheTargetAfterItsDelay()
		{
			GameObject item = new GameObject("MoveItem");
			GameObject ball = new GameObject("Ball");
			GameObject goal = new GameObject("Goal");
			goal.transform.position = new Vector3(4f, 2f, 0f);
			CbActionItem_MoveObject action = item.AddComponent<CbActionItem_MoveObject>();
			action.obj_Move = ball;
			action.posTarget = goal.transform;
			action.delayTime = 1f;
			action.movingTime = 0.5f;
			EngineLoop.RunFrames(1);

			item.SendMessage("ActionStart");
			EngineLoop.Run(0.8f);
			Assert.Equal(Vector3.zero, ball.transform.position);

			EngineLoop.Run(1f);
			Assert.Equal(goal.transform.position, ball.transform.position);
		}

		[Fact]
		public void TweenCompletionReachesTheScriptThatAskedForIt()
		{
			GameObject mover = new GameObject("Mover");
			GameObject target = new GameObject("Basket");
			GameObject up = new GameObject("Up");
			up.transform.position = new Vector3(0f, 3f, 0f);
			GameObject first = new GameObject("Icon0");
			GameObject second = new GameObject("Icon1");
			second.SetActive(false);
			E301C8_MoveObject script = mover.AddComponent<E301C8_MoveObject>();
			script.target = target;
			script.moveUpTransfom = up.transform;
			script.icon = new GameObject[] { first, second };

			mover.SendMessage("MoveUp");
			EngineLoop.Run(0.5f);
			Assert.True(first.activeSelf);

			EngineLoop.Run(1f);
			Assert.Equal(up.transform.position, target.transform.position);
			Assert.False(first.activeSelf);
			Assert.True(second.activeSelf);
		}
	}
}
