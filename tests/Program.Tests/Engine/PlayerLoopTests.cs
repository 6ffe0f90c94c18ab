using UnityEngine;
using Xunit;

namespace Program.Tests.Engine
{
	[Collection("engine")]
	public class PlayerLoopTests : EngineTest
	{
		[Fact]
		public void ActionStartDisablesTheObjectAfterItsDelayAndDestroysIt()
		{
			GameObject go = new GameObject("Door");
			DisableObjectForSendDelay script = go.AddComponent<DisableObjectForSendDelay>();
			script.time_delay = 0.5f;
			script.bDestroy = true;

			go.SendMessage("ActionStart");
			EngineLoop.Run(0.3f);
			Assert.True(go.activeSelf);

			EngineLoop.Run(0.4f);
			Assert.False(go.activeSelf);
			Assert.True(go == null);
		}
	}
}
