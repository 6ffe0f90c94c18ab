using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.Platform
{
	[Collection("engine")]
	public class AccountLoginTests : EngineTest
	{
		static string LoginReply(string path, Dictionary<string, string> form)
		{
			if (path != "/slp.user.account.login")
				return null;
			if (form["password"] != "right-pw")
				return "{\"res\":\"-200010\"}";
			return "{\"res\":\"0\",\"account_id\":\"id-" + form["email"] + "\",\"access_token\":\"tok-" + form["email"]
				+ "\",\"email\":\"" + form["email"] + "\",\"signUpPath\":\"" + form["signup_path"] + "\"}";
		}

		static ApiResultData Login(string password)
		{
			ApiResultData result = null;
			PritevioPlatform.GetAccountManager().GetAccountController().AccountLogin("kid@mail.test", password, "slp", r => result = r, false);
			PlatformFixture.RunUntil(() => result != null);
			return result;
		}

		[Fact]
		public void LoginStoresTheAccountIdAndTokenOfTheReply()
		{
			using (new TestBackend(LoginReply))
			{
				PlatformFixture.Build();

				Assert.True(Login("right-pw").Success());

				AccountManager account = PritevioPlatform.GetAccountManager();
				Assert.Equal("id-kid@mail.test", account.GetAccountId());
				Assert.Equal("tok-kid@mail.test", account.GetAccessToken());
				Assert.Equal("right-pw", account.GetPassword());
				Assert.True(account.IsCheckLoginRecord());
			}
		}

		[Fact]
		public void WrongPasswordInTheMainSceneShowsTheErrorAlertAndStoresNothing()
		{
			using (new TestBackend(LoginReply))
			{
				PlatformFixture.Build();
				Application.LoadLevel("Obbevo_Main_Scene");
				EngineLoop.RunFrames(1);
				GameObject uiCamera = new GameObject("UI Camera");
				uiCamera.SetActive(false);
				uiCamera.AddComponent<UICamera>();
				uiCamera.AddComponent<PlatformUiCamera>().typeGlobalValue = true;
				uiCamera.SetActive(true);

				Assert.Equal("-200010", Login("wrong-pw").res);

				AlertPopup alert = (AlertPopup)Object.FindObjectOfType(typeof(AlertPopup));
				Assert.Equal("error-200010", alert.singleBodyTextLabel.text);
				Assert.False(PritevioPlatform.GetAccountManager().IsCheckLoginRecord());
			}
		}
	}
}
