using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Program.Tests.Platform
{
	[Collection("engine")]
	public class ApiRequestTests : EngineTest
	{
		bool serverDown;

		string AccountInfoReply(string path, Dictionary<string, string> form)
		{
			if (serverDown || path != "/slp.user.account.get.info")
				return null;
			return "{\"res\":\"0\",\"email\":\"kid@mail.test\",\"account_id\":\"" + form["account_id"] + "\",\"access_token\":\"" + form["access_token"]
				+ "\",\"pf_list\":[{\"pf_id\":\"p1\",\"name\":\"guest\",\"birthday\":\"2015-01-01\"},{\"pf_id\":\"p2\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\"}]}";
		}

		AccountInfoResultData RequestAccountInfo()
		{
			AccountInfoResultData result = null;
			PritevioPlatform.PostRequest(new ApiRequestAccountInfo(r => result = (AccountInfoResultData)r));
			PlatformFixture.RunUntil(() => result != null);
			return result;
		}

		[Fact]
		public void AccountInfoReplyIsParsedIntoTheResult()
		{
			using (new TestBackend(AccountInfoReply))
			{
				PlatformFixture.Build();
				PritevioPlatform.AccountManager.SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");

				AccountInfoResultData result = RequestAccountInfo();

				Assert.Equal("0", result.res);
				Assert.Equal("acc7", result.accountId);
				Assert.Equal("tok7", result.accessToken);
				Assert.Equal(new[] { "p1", "p2" }, Array.ConvertAll(result.profileDataArray, p => p.pf_id));
				Assert.Equal("Mia", result.profileDataArray[1].name);
				Assert.True(PritevioPlatform.AccountManager.GetProfileManager().ProfileAccess());
			}
		}

		[Fact]
		public void AccountInfoWithOnlyTheDefaultGuestProfileLeavesProfileAccessOff()
		{
			using (new TestBackend((path, form) => AccountInfoReply(path, form)?.Replace(",{\"pf_id\":\"p2\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\"}", "")))
			{
				PlatformFixture.Build();
				PritevioPlatform.AccountManager.SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");

				AccountInfoResultData result = RequestAccountInfo();

				Assert.Equal(new[] { "p1" }, Array.ConvertAll(result.profileDataArray, p => p.pf_id));
				Assert.False(PritevioPlatform.AccountManager.GetProfileManager().ProfileAccess());
			}
		}

		[Fact]
		public void AccountInfoThatFailsOnceIsSentAgainAndTheAnswerParsed()
		{
			int calls = 0;
			using (new TestBackend((path, form) => calls++ == 0 ? null : AccountInfoReply(path, form)))
			{
				PlatformFixture.Build();
				PritevioPlatform.AccountManager.SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");

				AccountInfoResultData result = RequestAccountInfo();

				Assert.Equal("0", result.res);
				Assert.Equal("acc7", result.accountId);
			}
		}

		[Fact]
		public void FailedAccountInfoFallsBackToTheCachedReplyButNotToATamperedOne()
		{
			using (new TestBackend(AccountInfoReply))
			{
				PlatformFixture.Build();
				PritevioPlatform.AccountManager.SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");
				RequestAccountInfo();
				serverDown = true;

				AccountInfoResultData cached = RequestAccountInfo();
				Assert.Equal("0", cached.res);
				Assert.Equal("acc7", cached.accountId);
				Assert.True(SystemGlobal.offlineMode);
				Assert.True(ApiRequestController.offlineController != null);

				string rawKey = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("LastAccountInfo"))).ToLowerInvariant();
				string raw = PlayerPrefs.GetString(rawKey);
				string json = Encoding.UTF8.GetString(Convert.FromBase64String(raw.Substring(0, raw.IndexOf(':'))));
				string forged = Convert.ToBase64String(Encoding.UTF8.GetBytes(json.Replace("acc7", "acc8")));
				PlayerPrefs.SetString(rawKey, forged + raw.Substring(raw.IndexOf(':')));

				AccountInfoResultData tampered = RequestAccountInfo();
				Assert.NotEqual("0", tampered.res);
				Assert.Null(tampered.accountId);
			}
		}

		[Fact]
		public void FailedAccountInfoWithoutCacheShowsTheFirstConnectAlertAndStopsParsing()
		{
			using (new TestBackend((path, form) => null))
			{
				PlatformFixture.Build();

				AccountInfoResultData result = RequestAccountInfo();

				Assert.Equal("serverRequestFail", result.res);
				Assert.False(SystemGlobal.offlineMode);
				AlertPopup alert = (AlertPopup)UnityEngine.Object.FindObjectOfType(typeof(AlertPopup));
				Assert.Equal("alert_network_firstconnect", alert.singleBodyTextLabel.text);
				Assert.False(alert.xBtn.activeSelf);
			}
		}
	}
}
