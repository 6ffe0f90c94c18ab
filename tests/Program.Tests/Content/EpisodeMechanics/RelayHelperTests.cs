using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>Show/hide, timing and relay helpers answering ActionStart.</summary>
	[Collection("engine")]
	public class RelayHelperTests : EngineTest
	{
		[Fact]
		public void CountingUpShowsOneNumberPerSecondThenStartsTheEndItem()
		{
			GameObject[] numbers = { new GameObject("1"), new GameObject("2"), new GameObject("3") };
			GameObject afterCount = new GameObject("AfterCount");
			GameObject counter = new GameObject("Counter");
			CountNumbering count = counter.AddComponent<CountNumbering>();
			count.countMax = 3;
			count.numberObject = numbers;
			count.isCountDescending = false;
			count.countSound = Scene.Hider("CountSound", 0f);
			count.endActionItem = Scene.Hider("EndItem", 0f, afterCount);
			EngineLoop.RunFrames(1);

			counter.SendMessage("ActionStart");
			EngineLoop.RunFrames(1);
			Assert.True(numbers[0].activeSelf);
			Assert.False(numbers[1].activeSelf);
			EngineLoop.Run(1f);
			Assert.True(numbers[1].activeSelf);
			Assert.False(numbers[0].activeSelf);
			EngineLoop.Run(1f);
			Assert.True(numbers[2].activeSelf);
			Assert.True(afterCount.activeSelf);

			EngineLoop.Run(1.2f);
			Assert.False(numbers[2].activeSelf);
			Assert.False(afterCount.activeSelf);
		}

		[Fact]
		public void AnIdleChildGetsTheWaitingActionEveryWaitingTime()
		{
			GameObject hint = new GameObject("Hint");
			GameObject waiter = new GameObject("Waiter");
			simpleWaitingAction wait = waiter.AddComponent<simpleWaitingAction>();
			wait.waitingTime = 2f;
			wait.waitingActionItem = Scene.Hider("WaitItem", 0f, hint);

			EngineLoop.Run(1.5f);
			Assert.True(hint.activeSelf);
			EngineLoop.Run(1f);
			Assert.False(hint.activeSelf);
		}
	}
}
