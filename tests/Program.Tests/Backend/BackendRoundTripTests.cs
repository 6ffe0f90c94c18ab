using System;
using Program.Tests.Platform;
using UnityEngine;
using Xunit;

namespace Program.Tests.Backend
{
	/// <summary>The project's own request classes against the running backend stand-in.</summary>
	[Collection("engine")]
	public class BackendRoundTripTests : EngineTest
	{
		public BackendRoundTripTests()
		{
			RunningServer.Use();
			PlatformFixture.Build();
		}

		static string NewGuest()
		{
			string email = Guid.NewGuid().ToString("N").Substring(0, 12) + "@guest.com";
			ApiResultData created = null, login = null;
			AccountController accounts = PritevioPlatform.GetAccountManager().GetAccountController();
			accounts.NotPasswordLenCheckAccountCreate(email, "guestpw1234", "slp", r => created = r);
			PlatformFixture.RunUntil(() => created != null);
			Assert.True(created.Success());
			accounts.GuestAccountLogin(email, "guestpw1234", "slp", r => login = r);
			PlatformFixture.RunUntil(() => login != null);
			Assert.True(login.Success());
			return email;
		}

		static T Post<T>(Func<BaseApiRequest.delegateCallBackEvent, BaseApiRequest> request) where T : ApiResultData
		{
			ApiResultData result = null;
			PritevioPlatform.PostRequest(request(r => result = r));
			PlatformFixture.RunUntil(() => result != null);
			return (T)result;
		}

		[Fact]
		public void AGuestLogsInAndGetsItsAccountWithTheDefaultProfile()
		{
			string email = NewGuest();
			AccountManager account = PritevioPlatform.GetAccountManager();
			Assert.Equal(email, account.GetEmail());
			Assert.False(string.IsNullOrEmpty(account.GetAccessToken()));

			AccountInfoResultData info = Post<AccountInfoResultData>(cb => new ApiRequestAccountInfo(cb));

			Assert.True(info.Success());
			Assert.Equal(account.GetAccountId(), info.accountId);
			Assert.Equal(email, info.email);
			Assert.Single(info.profileDataArray);
		}

		[Fact]
		public void BuyingAnEpisodeWithPointsSpendsThePointsAndOpensOnlyThatEpisode()
		{
			NewGuest();
			Post<ApiResultData>(cb => new ApiRequestAccountInfo(cb));
			int before = int.Parse(Post<CheckPointResultData>(cb => new ApiRequestPointInfo(cb)).POINT);
			PermissionController permission = PritevioPlatform.PermissionManager.PermissionController;
			ApiResultData listed = null;
			permission.RequestPermission(r => listed = r);
			PlatformFixture.RunUntil(() => listed != null);
			Assert.False(permission.IsEpisodePermission("e101_w2"));

			ApiResultData bought = null;
			PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode("e101_w2", "POINT", "none", r => bought = r);
			PlatformFixture.RunUntil(() => bought != null);
			Assert.True(bought.Success());

			listed = null;
			permission.RequestPermission(r => listed = r);
			PlatformFixture.RunUntil(() => listed != null);
			Assert.Equal(before - 10, PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint());
			Assert.True(permission.IsEpisodePermission("e101_w2"));
			Assert.False(permission.IsEpisodePermission("e101_w3"));
		}
	}
}
