using UnityEngine;
using Xunit;

namespace Program.Tests.Platform
{
	[Collection("engine")]
	public class MessengerTests : EngineTest
	{
		[Fact]
		public void LogoutBroadcastClearsTheEpisodeIdAndTheLoginRecord()
		{
			PlatformFixture.Build();
			AccountManager account = PritevioPlatform.GetAccountManager();
			account.SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");
			PritevioPlatform.GetAppManager().SetEpId("E0101");

			account.LogoutAccount();
			EngineLoop.RunFrames(1);

			Assert.Equal("", PritevioPlatform.GetAppManager().GetEpId());
			Assert.False(account.IsCheckLoginRecord());
			Assert.Equal("OBBEVO_SplashScene", Application.loadedLevelName);
		}

		[Fact]
		public void PointBroadcastRefreshesTheHeaderUntilTheHeaderIsDestroyed()
		{
			PlatformFixture.Build();
			UILabel label = new GameObject("PointLabel").AddComponent<UILabel>();
			GameObject header = new GameObject("HeaderPoint");
			header.SetActive(false);
			header.AddComponent<HeaderPointView>().mainText = label;
			header.SetActive(true);
			PointManager points = PritevioPlatform.GetAccountManager().GetPointManager();

			points.SetPoint(30);
			Messenger.Broadcast("OnChangePointValue");
			Assert.Equal("30", label.text);

			Object.Destroy(header);
			EngineLoop.RunFrames(1);
			points.SetPoint(40);
			Messenger.Broadcast("OnChangePointValue");
			Assert.Equal("30", label.text);
		}
	}
}
