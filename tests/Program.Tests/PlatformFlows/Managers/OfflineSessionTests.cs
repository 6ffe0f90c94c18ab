using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace Program.Tests.PlatformFlows.Managers
{
	[Collection("engine")]
	public class OfflineSessionTests : EngineTest
	{
		static void LastServerDate(int daysAgo)
		{
			EncryptedPlayerPrefs.SetString("LocalSessionServerDate", DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss"));
		}

		// Without a server date in this run, the main scene lets the app run offline for 30 days after the last
		// server date; later (or with 500 offline plays) it shows the "network required" alert whose button reloads the splash.
		[Fact]
		public void OfflineSessionEndsThirtyDaysAfterTheLastServerDateOrAfter500Plays()
		{
			Platform.Build();
			LocalSessionController session = PritevioPlatform.GetAppManager().GetComponent<LocalSessionController>();

			LastServerDate(10);
			session.CheckLocalSession();
			Assert.Null(Platform.Alert());

			for (int i = 0; i < 500; i++)
				session.AddOfflinePlayCount();
			session.CheckLocalSession();
			Assert.Equal("alert_localsession_require_network", Platform.Alert());
			Object.Destroy(((AlertPopup)Object.FindObjectOfType(typeof(AlertPopup))).gameObject);
			EngineLoop.RunFrames(1);

			EncryptedPlayerPrefs.SetInt("Offline_Play_Count", 0);
			LastServerDate(31);
			session.CheckLocalSession();
			Assert.Equal("alert_localsession_require_network", Platform.Alert());
			((AlertPopup)Object.FindObjectOfType(typeof(AlertPopup))).OnSelectCenterButton();
			EngineLoop.RunFrames(1);
			Assert.Equal("OBBEVO_SplashScene", Application.loadedLevelName);
		}
	}
}
