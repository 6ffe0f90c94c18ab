using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Gingerbread appearances (129_C2).
	[Collection("engine")]
	public class GingerbreadTests : EngineTest
	{
		[Fact]
		public void AManAppearsFirstThenAWomanAtAnUncheckedPlaceAndWaitingPlaysTheHint()
		{
			GameObject[] manShown = new GameObject[2], womanShown = new GameObject[2];
			Gingerbread_appear_event_129_C2 appear = new GameObject("Appear").AddComponent<Gingerbread_appear_event_129_C2>();
			appear.gingerbreads = Scene.Objs("Cookie", 2, true);
			appear.manAppearActionItem = new GameObject[] { Scene.Action("Man0", out manShown[0]), Scene.Action("Man1", out manShown[1]) };
			appear.womanAppearActionItem = new GameObject[] { Scene.Action("Woman0", out womanShown[0]), Scene.Action("Woman1", out womanShown[1]) };
			GameObject waitShown;
			appear.waitingActionItem = Scene.Action("Wait", out waitShown);
			appear.delayTime = 0.5f;
			appear.waitingTime = 3f;
			EngineLoop.RunFrames(1);

			appear.ActionStart();
			EngineLoop.Run(0.6f);
			int man = manShown[0].activeSelf ? 1 : 0;
			Assert.False(manShown[man].activeSelf);
			Assert.True(manShown[1 - man].activeSelf);
			Assert.True(womanShown[0].activeSelf && womanShown[1].activeSelf);

			appear.SetCheckedIndex(man);
			appear.ActionStart();
			EngineLoop.Run(0.6f);
			Assert.False(womanShown[1 - man].activeSelf);
			Assert.True(womanShown[man].activeSelf);

			Assert.True(waitShown.activeSelf);
			EngineLoop.Run(2f);
			Assert.False(waitShown.activeSelf);
		}
	}
}
