using System;
using System.Collections.Generic;
using Program.Tests.PlatformFlows.StartUp;
using UnityEngine;
using Xunit;

namespace Program.Tests.StandIns
{
	using Server = Program.Tests.PlatformFlows.StartUp.Server;
	using Stage = Program.Tests.PlatformFlows.SignUpProfilesAndShop.Stage;

	/// <summary>Social sign-up with the Google sign-in stand-in answering signed in for the e-mail its setting names: the
	/// account is created with the sign-in uid and logged in.</summary>
	[Collection("engine")]
	public class SignInStandInTests : EngineTest
	{
		[Fact]
		public void AGoogleSignUpCreatesTheAccountWithTheSignInUidAndLogsIn()
		{
			Environment.SetEnvironmentVariable("SIGNIN_GOOGLE_EMAIL", "kid@mail.test");
			using (Server server = new Server((path, form) => path == "/slp.user.account.chk.signup.path" ? "{\"res\":\"0\",\"signup_path\":\"\",\"secession\":\"n\"}"
				: path == "/slp.user.account.create" ? "{\"res\":\"0\",\"account_id\":\"acc9\",\"access_token\":\"tok9\"}"
				: path == "/slp.user.account.login" ? "{\"res\":\"0\",\"account_id\":\"acc9\",\"access_token\":\"tok9\",\"email\":\"kid@mail.test\",\"signUpPath\":\"google\"}"
				: null))
			{
				try
				{
					Stage.Platform();
					GameObject join = Start.Screen("Prefabs/PageModal/Popup0_Login_MemberJoin");
					Start.Click(join, "BtnGoogleJoin");
					Start.RunUntil(() => PritevioPlatform.GetAccountManager().IsCheckLoginRecord());

					Assert.Equal(new[] { "/slp.user.account.chk.signup.path", "/slp.user.account.create", "/slp.user.account.login" }, server.Paths.ToArray());
					Dictionary<string, string> created = server.Form("/slp.user.account.create");
					Assert.Equal("kid@mail.test", created["email"]);
					Assert.Equal("google", created["signup_path"]);
					Assert.NotEmpty(created["password"]);
					Assert.Equal(created["password"], server.Form("/slp.user.account.login")["password"]);
					Assert.Equal("kid@mail.test", PritevioPlatform.GetAccountManager().GetEmail());
				}
				finally
				{
					Environment.SetEnvironmentVariable("SIGNIN_GOOGLE_EMAIL", null);
				}
			}
		}
	}
}
