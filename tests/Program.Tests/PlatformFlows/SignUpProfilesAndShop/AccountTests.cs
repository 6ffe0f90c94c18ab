using System.Collections.Generic;
using Program.Tests.PlatformFlows.StartUp;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.SignUpProfilesAndShop
{
	using Server = Program.Tests.PlatformFlows.StartUp.Server;

	/// <summary>Social sign-up, guest to member, easy login, forgot password.</summary>
	[Collection("engine")]
	public class AccountTests : EngineTest
	{
		static string Login(Dictionary<string, string> form)
		{
			return "{\"res\":\"0\",\"account_id\":\"guest1\",\"access_token\":\"tok9\",\"email\":\"" + form["email"] + "\",\"signUpPath\":\"" + form["signup_path"] + "\"}";
		}

		// With no sign-in e-mail set, the sign-in services' stand-ins answer a failed login: both sign-up screens then
		// show the login-fail alert and ask the server nothing.
		[Fact]
		public void FacebookAndGoogleSignUpShowTheLoginFailAlertWhenTheSignInFails()
		{
			using (Server server = new Server((path, form) => "{\"res\":\"0\",\"signup_path\":\"\"}"))
			{
				Stage.Platform();
				GameObject join = Start.Screen("Prefabs/PageModal/Popup0_Login_MemberJoin");
				Start.Click(join, "BtnFaceBookJoin");
				EngineLoop.RunFrames(5);
				Assert.Equal("alert_login_fail", Stage.AlertText());
				Stage.AlertButton("CenterButton");

				PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
				Start.Click(PritevioPlatform.GetQuickPopupManager().MemberJoin, "BtnGoogle");
				EngineLoop.Run(1f);
				Assert.Equal("alert_login_fail", Stage.AlertText());

				Assert.Empty(server.Paths);
				Assert.False(PritevioPlatform.GetAccountManager().IsCheckLoginRecord());
				Assert.True(ProgressIndicatorController.Instance.currentProgressIndicator == null);
			}
		}

		[Fact]
		public void AGuestJoinsByEmailKeepsItsAccountIdAndIsLoggedInAsMember()
		{
			string udid = SystemInfo.deviceUniqueIdentifier;
			using (Server server = new Server((path, form) => path == "/slp.user.account.chk.signup.path" ? "{\"res\":\"0\",\"signup_path\":\"\"}"
				: path == "/slp.user.account.new.email.pwd" ? "{\"res\":\"0\",\"account_id\":\"guest1\"}"
				: path == "/slp.user.account.login" ? Login(form)
				: path == "/slp.user.account.get.info" ? "{\"res\":\"0\",\"account_id\":\"guest1\",\"access_token\":\"tok9\",\"pf_list\":[{\"pf_id\":\"p1\",\"name\":\"guest\",\"birthday\":\"2015-01-01\"}]}"
				: null))
			{
				Stage.Platform();
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref(udid + "@guest.com", "pw_" + udid, "slp", "guest1", "tokG");
				GameObject profiles = Start.Screen("Prefabs/PageModal/PageModal_Profile_Select");
				Start.Click(profiles, "Cells/Cell0");
				GameObject member = PritevioPlatform.GetQuickPopupManager().MemberJoin;
				Assert.True(member.activeSelf);

				Start.Type(member, "InputEmail", "mom@mail.test");
				Start.Type(member, "InputPassword", "secret12");
				Start.Click(member, "CheckTerms");
				Start.Click(member, "CheckPrivacy");
				Start.Click(member, "BtnStart");
				Start.RunUntil(() => Application.loadedLevelName == "Obbevo_Main_Scene");

				Assert.Equal(new[] { "/slp.user.account.chk.signup.path", "/slp.user.account.new.email.pwd", "/slp.user.account.login", "/slp.user.account.get.info" }, server.Paths.ToArray());
				Dictionary<string, string> joined = server.Form("/slp.user.account.new.email.pwd");
				Assert.Equal("guest1", joined["account_id"]);
				Assert.Equal("mom@mail.test", joined["email"]);
				Assert.Equal("secret12", joined["password"]);
				Assert.Equal("slp", joined["signup_path"]);
				Assert.Equal("tok9", server.Form("/slp.user.account.get.info")["access_token"]);
				Assert.Equal("mom@mail.test", PritevioPlatform.GetAccountManager().GetEmail());
				Assert.False(PritevioPlatform.GetAccountManager().IsGuestIdMember());
				Assert.False(member.activeSelf);
			}
		}

		// A first-commit stub: the ids are fixed (ID1..3@gmail.com) and no server is asked. Deleting an id forgets the
		// device's recent account when it is that one.
		[Fact]
		public void EasyLoginListsItsIdsAndDeletingOneForgetsThatRecentAccount()
		{
			Stage.Platform();
			EncryptedPlayerPrefs.SetString("RalnerelRecentlyUsedAccountId", "ID2@gmail.com");
			PopupEasyLogin easy = (PopupEasyLogin)PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Get("Popup_EasyLogin");
			easy.ShowView();
			EngineLoop.RunFrames(2);
			Assert.Equal("ID2@gmail.com", easy.transform.Find("Grid/ID1/Label").GetComponent<UILabel>().text);

			easy.OnClickDeleteButton(easy.loginIDArray[1]);

			Assert.Equal("", Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().GetRecentlyUsedAccount().id);
			Assert.Equal("ID1@gmail.com", easy.transform.Find("Grid/ID0/Label").GetComponent<UILabel>().text);
			Assert.Equal("ID3@gmail.com", easy.transform.Find("Grid/ID1/Label").GetComponent<UILabel>().text);
		}

		static GameObject OpenReissue()
		{
			GameObject login = Start.Screen("Prefabs/PageModal/Popup0_Login_EmailLogin_Form");
			Start.Click(login, "BtnPasswordReissue");
			EngineLoop.RunFrames(1);
			return PritevioPlatform.GetQuickPopupManager().reissuePassword;
		}

		[Fact]
		public void ForgotPasswordSendsTheEmailAndConfirmsTheNewPasswordWasSent()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.forgot.password" ? "{\"res\":\"0\"}" : null))
			{
				Stage.Platform();
				GameObject reissue = OpenReissue();
				Assert.True(reissue.activeSelf);

				Start.Type(reissue, "InputEmail", "mom@mail.test");
				Start.Click(reissue, "BtnReissue");
				Start.RunUntil(() => Stage.AlertText() != null);

				Assert.Equal("mom@mail.test", server.Form("/slp.user.account.forgot.password")["email"]);
				Assert.Equal("Alert_pw_newpwsent", Stage.AlertText());
				Stage.AlertButton("CenterButton");
				Assert.False(reissue.activeSelf);
			}
		}

		[Fact]
		public void ABadEmailIsNotSentAndAnUnknownOneShowsTheRenewInfo()
		{
			using (Server server = new Server((path, form) => path == "/slp.user.account.forgot.password" ? "{\"res\":\"-200018\"}" : null))
			{
				Stage.Platform();
				GameObject reissue = OpenReissue();
				Start.Type(reissue, "InputEmail", "mom-at-mail");
				Start.Click(reissue, "BtnReissue");
				EngineLoop.RunFrames(5);
				Assert.Equal("alert_email_form_error", Stage.AlertText());
				Assert.Empty(server.Paths);
				Stage.AlertButton("CenterButton");

				Start.Type(reissue, "InputEmail", "gone@mail.test");
				Start.Click(reissue, "BtnReissue");
				Start.RunUntil(() => Stage.AlertText() == "Renew_info");
				Assert.Equal("Renew_info", Stage.AlertText());
			}
		}
	}
}
