using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.StartUp
{
	/// <summary>Terms and guest account, sign-up, login, password, secession, login info.</summary>
	[Collection("engine")]
	public class AccountTests : EngineTest
	{
		static string Login(string path, Dictionary<string, string> form)
		{
			return "{\"res\":\"0\",\"account_id\":\"id-" + form["email"] + "\",\"access_token\":\"tok\",\"email\":\"" + form["email"] + "\",\"signUpPath\":\"" + form["signup_path"] + "\"}";
		}

		// Starts the platform and shows the terms popup.
		static GameObject Terms()
		{
			Start.Platform();
			PritevioPlatform.GetQuickPopupManager().UsageAgreementShowPopup();
			return PritevioPlatform.GetQuickPopupManager().UsageAgreement;
		}

		[Fact]
		public void AgreeingToBothTermsCreatesTheGuestAccountLogsItInAndLoadsItsProfiles()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.create" ? "{\"res\":\"-200001\"}"
				: path == "/slp.user.account.login" ? Login(path, form)
				: StartUpTests.Cdn()(path, form)))
			{
				GameObject terms = Terms();

				Start.Click(terms, "CheckTerms");
				Start.Click(terms, "BtnConfirm");
				EngineLoop.RunFrames(10);
				Assert.Empty(server.Paths);

				Start.Click(terms, "CheckPrivacy");
				Start.Click(terms, "BtnConfirm");
				Start.RunUntil(() => Application.loadedLevelName == "Obbevo_Main_Scene");

				string udid = SystemInfo.deviceUniqueIdentifier;
				Assert.Equal(new[] { "/slp.user.account.create", "/slp.user.account.login", "/slp.user.account.get.info" }, server.Paths.ToArray());
				Assert.Equal(udid + "@guest.com", server.Form("/slp.user.account.create")["email"]);
				Assert.Equal("pw_" + udid, server.Form("/slp.user.account.login")["password"]);
				Assert.True(PritevioPlatform.GetAccountManager().IsGuestIdMember());
				Assert.False(terms.activeSelf);
			}
		}

		[Fact]
		public void AFailedGuestAccountCreationShowsTheTermsAgain()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.create" ? "{\"res\":\"-100\"}"
				: StartUpTests.Cdn()(path, form)))
			{
				GameObject terms = Terms();

				Start.Click(terms, "CheckTerms");
				Start.Click(terms, "CheckPrivacy");
				Start.Click(terms, "BtnConfirm");
				Start.RunUntil(() => terms.activeSelf);
				EngineLoop.RunFrames(10);

				Assert.True(terms.activeSelf);
				Assert.DoesNotContain("/slp.user.account.login", server.Paths);
			}
		}

		[Fact]
		public void EmailSignUpChecksThePathCreatesTheAccountAndLogsIn()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.chk.signup.path" ? (form["email"] == "old@mail.test"
					? "{\"res\":\"0\",\"signup_path\":\"google\"}" : "{\"res\":\"0\",\"signup_path\":\"\"}")
				: path == "/slp.user.account.create" ? "{\"res\":\"0\",\"account_id\":\"new1\",\"access_token\":\"t\"}"
				: path == "/slp.user.account.login" ? Login(path, form) : null))
			{
				Start.Platform();
				GameObject join = Start.Screen("Prefabs/PageModal/Popup1_Login_Form");
				Start.Type(join, "InputEmail", "mom@mail.test");
				Start.Type(join, "InputPassword", "secret12");
				Start.Click(join, "CheckAll");
				Start.Click(join, "BtnStart");
				Start.RunUntil(() => server.Paths.Contains("/slp.user.account.login"));
				EngineLoop.RunFrames(5);

				Assert.Equal(new[] { "/slp.user.account.chk.signup.path", "/slp.user.account.create", "/slp.user.account.login" }, server.Paths.ToArray());
				Assert.Equal("secret12", server.Form("/slp.user.account.create")["password"]);
				Assert.Equal("slp", server.Form("/slp.user.account.create")["signup_path"]);
				Assert.Equal("id-mom@mail.test", PritevioPlatform.GetAccountManager().GetAccountId());

				join = Start.Screen("Prefabs/PageModal/Popup1_Login_Form");
				Start.Type(join, "InputEmail", "old@mail.test");
				Start.Type(join, "InputPassword", "secret12");
				Start.Click(join, "CheckAll");
				Start.Click(join, "BtnStart");
				Start.RunUntil(() => Start.Alert() != null);
				Assert.Equal("alert_join_already_google", Start.Alert().singleBodyTextLabel.text);
				Assert.Single(server.Paths.FindAll(p => p == "/slp.user.account.create"));
			}
		}

		[Fact]
		public void EmailLoginNeedsAnEmailAccountAndStoresTheLogin()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.chk.signup.path"
					? "{\"res\":\"0\",\"signup_path\":\"" + (form["email"] == "fb@mail.test" ? "facebook" : "slp") + "\"}"
				: path == "/slp.user.account.login" ? Login(path, form) : null))
			{
				Start.Platform();
				GameObject login = Start.Screen("Prefabs/PageModal/Popup0_Login_EmailLogin_Form");
				Start.Type(login, "InputEmail", "fb@mail.test");
				Start.Type(login, "InputPassword", "secret12");
				Start.Click(login, "BtnLogin");
				Start.RunUntil(() => Start.Alert() != null);
				Assert.DoesNotContain("/slp.user.account.login", server.Paths);
				Object.DestroyImmediate(Start.Alert().gameObject);

				Start.Type(login, "InputEmail", "mom@mail.test");
				Start.Type(login, "InputPassword", "secret12");
				Start.Click(login, "BtnLogin");
				Start.RunUntil(() => PritevioPlatform.GetAccountManager().IsCheckLoginRecord());

				Assert.Equal("secret12", server.Form("/slp.user.account.login")["password"]);
				Assert.Equal("mom@mail.test", PritevioPlatform.GetAccountManager().GetEmail());
				Assert.Equal("slp", PritevioPlatform.GetAccountManager().GetSignPathType());
			}
		}

		[Fact]
		public void PasswordChangeNeedsTheStoredPasswordAndStoresTheNewOne()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.login.account.password.change" ? "{\"res\":\"0\"}" : null))
			{
				Start.Platform();
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("mom@mail.test", "oldpass1", "slp", "acc7", "tok7");
				GameObject change = Start.Screen("Prefabs/Popup/Popup0_Change_Password");

				Start.Type(change, "InputOld", "wrongpw1");
				Start.Type(change, "InputNew", "newpass1");
				Start.Type(change, "InputCheck", "newpass1");
				Start.Click(change, "BtnChange");
				EngineLoop.RunFrames(10);
				Assert.Empty(server.Paths);

				Start.Type(change, "InputOld", "oldpass1");
				Start.Click(change, "BtnChange");
				Start.RunUntil(() => PritevioPlatform.GetAccountManager().GetPassword() == "newpass1");

				Dictionary<string, string> form = server.Form("/slp.user.login.account.password.change");
				Assert.Equal("oldpass1", form["cur_password"]);
				Assert.Equal("newpass1", form["password"]);
				Assert.Equal("tok7", form["access_token"]);
				Assert.Equal("newpass1", PritevioPlatform.GetAccountManager().GetPassword());
			}
		}

		[Fact]
		public void SecessionAfterTheAgreementDeletesTheAccountAndLogsOut()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.secession" ? "{\"res\":\"0\"}" : null))
			{
				Start.Platform();
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("mom@mail.test", "pw", "slp", "acc7", "tok7");
				GameObject leave = Start.Screen("Prefabs/Popup/Popup0_Leave");

				Start.Click(leave, "CheckAgree");
				Start.Click(leave, "BtnLeave");
				Start.RunUntil(() => Start.Alert() != null);
				Start.Click(Start.Alert().gameObject, "CenterButton");
				Start.RunUntil(() => Start.Alert() != null && Start.Alert().singleBodyTextLabel.text == "Alert_withraw_finished");

				Assert.Equal("none", server.Form("/slp.user.account.secession")["reason"]);
				Assert.Equal("acc7", server.Form("/slp.user.account.secession")["account_id"]);
				Start.Click(Start.Alert().gameObject, "CenterButton");
				EngineLoop.RunFrames(3);
				Assert.False(PritevioPlatform.GetAccountManager().IsCheckLoginRecord());
			}
		}

		[Fact]
		public void LoginInfoShowsTheEmailAndLogoutReturnsToTheSplash()
		{
			Start.Platform();
			PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("mom@mail.test", "pw", "google", "acc7", "tok7");
			GameObject info = Start.Screen("Prefabs/Popup/Popup_LoginInfo");
			info.GetComponent<PopupLoginInfo>().RefreshView();

			Assert.Equal("mom@mail.test", info.transform.Find("Id").GetComponent<UILabel>().text);
			Assert.True(info.transform.Find("Id/Google").gameObject.activeSelf);
			Assert.False(info.transform.Find("Id/Slp").gameObject.activeSelf);

			Start.Click(info, "BtnLogout");
			EngineLoop.RunFrames(3);
			Assert.False(PritevioPlatform.GetAccountManager().IsCheckLoginRecord());
			Assert.Equal("OBBEVO_SplashScene", Application.loadedLevelName);
		}
	}
}
