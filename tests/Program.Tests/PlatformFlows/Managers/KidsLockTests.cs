using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.Managers
{
	[Collection("engine")]
	public class KidsLockTests : EngineTest
	{
		// The parental gate asks for a random colour; a wrong tap keeps it shut, the named colour opens it after
		// the 3-2-1 countdown and closes the gate.
		[Fact]
		public void OnlyTheNamedColourOpensTheGateAfterTheCountdown()
		{
			Platform.Build("Popup0_KidsLock");
			bool? opened = null;

			new CommandOpenKidsLock(ok => opened = ok).Execute();
			PopupKidsLock gate = (PopupKidsLock)PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup0_KidsLock");
			Assert.True(gate.gameObject.activeInHierarchy);
			Assert.Equal("pop_kidslock_msg", gate.labelColor.text);

			Platform.Click(gate.objColorArray[(gate.nColorIndex + 1) % 3]);
			EngineLoop.Run(3f);
			Assert.Null(opened);
			Assert.True(gate.gameObject.activeInHierarchy);

			Platform.Click(gate.objColorArray[gate.nColorIndex]);
			EngineLoop.Run(1f);
			Assert.Equal("3", gate.labelCount.text);
			Assert.Null(opened);
			EngineLoop.Run(2f);
			Assert.True(opened);
			Assert.False(gate.gameObject.activeInHierarchy);
		}
	}
}
