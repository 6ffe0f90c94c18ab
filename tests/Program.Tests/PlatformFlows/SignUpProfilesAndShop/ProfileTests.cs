using System.Collections.Generic;
using Program.Tests.PlatformFlows.StartUp;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.SignUpProfilesAndShop
{
	using Server = Program.Tests.PlatformFlows.StartUp.Server;

	/// <summary>Add a profile (and the first-profile setup), edit and delete one.</summary>
	[Collection("engine")]
	public class ProfileTests : EngineTest
	{
		const string TwoProfiles = "[{\"pf_id\":\"p1\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\",\"gender\":\"f\"},{\"pf_id\":\"p2\",\"name\":\"Leo\",\"birthday\":\"2020-01-09\",\"gender\":\"m\"}]";

		static string Answer(string path, Dictionary<string, string> form, string profiles)
		{
			switch (path)
			{
				case "/slp.user.account.get.info":
					return "{\"res\":\"0\",\"email\":\"kid@mail.test\",\"account_id\":\"acc7\",\"access_token\":\"tok7\",\"pf_list\":" + profiles + "}";
				case "/slp.user.account.profile.add":
					return "{\"res\":\"0\",\"pf_id\":\"p3\",\"name\":\"" + form["pf_name"] + "\",\"birthday\":\"" + form["pf_birthday"] + "\",\"gender\":\"" + form["pf_gender"] + "\",\"limit_time\":\"" + form.GetValueOrDefault("pf_limit_time") + "\"}";
				case "/slp.user.account.profile.edit":
					return "{\"res\":\"0\",\"pf_id\":\"" + form["pf_id"] + "\",\"name\":\"" + form["name"] + "\",\"birthday\":\"" + form["birthday"] + "\",\"gender\":\"" + form["gender"] + "\",\"limit_time\":\"" + form.GetValueOrDefault("limit_time") + "\"}";
				case "/slp.user.account.profile.delete":
					return "{\"res\":\"0\",\"pf_id\":\"" + form["pf_id"] + "\"}";
			}
			return null;
		}

		/// <summary>A logged-in account with its profiles loaded and the profile screens and pickers in their bundles;
		/// returns the profile page, opened as the header does.</summary>
		internal static GameObject ProfilePage()
		{
			Stage.Platform();
			Stage.MainScene();
			Stage.Bundle(TypePopupBundleSetup.PageModal, "PageModal", "PageModal_Profile_Select", "Popup0_Profile_Child_Create", "Popup0_Profile_Child_Modify");
			Stage.Bundle(TypePopupBundleSetup.Popup, "Popup", "Toast_Input_ProfileBirthSelectScroll", "Toast_InputBox_Gender");
			Stage.Bundle(TypePopupBundleSetup.Toast, "Toast", "Popup0 ToastMessagePopup");
			PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");
			ApiResultData info = null;
			PritevioPlatform.GetAccountManager().GetProfileManager().ProfileDataSetup(r => info = r);
			Start.RunUntil(() => info != null);
			GameObject page = PageModalController.Show("PageModal_Profile_Select", PageModalController.PageFlag.OverTop).gameObject;
			EngineLoop.Run(1f);
			return page;
		}

		static GameObject Screen(string name)
		{
			return PritevioPlatform.GetPopupManager().PickIndexKeyPageModal(name).gameObject;
		}

		static GameObject Popup(string name)
		{
			return PritevioPlatform.GetPopupManager().PickIndexKeyPopup(name).gameObject;
		}

		/// <summary>Fills the name, the birth date (the picker's first date, 2000-01-01) and the gender (female).</summary>
		static void Fill(GameObject form, string name)
		{
			EngineLoop.RunFrames(1);
			Start.Type(form, "InputName", name);
			Start.Click(form, "BtnBirth");
			EngineLoop.Run(0.5f);
			Start.Click(Popup("Toast_Input_ProfileBirthSelectScroll"), "BtnOk");
			Start.Click(form, "BtnGender");
			Start.Click(Popup("Toast_InputBox_Gender"), "Female");
			Start.Click(Popup("Toast_InputBox_Gender"), "BtnComplete");
		}

		static string CellName(GameObject page, int cell)
		{
			return page.transform.Find("Cells/Cell" + cell + "/Profile/Name").GetComponent<UILabel>().text;
		}

		[Fact]
		public void AnEmptyCellOpensTheFormAndTheNewProfileIsAddedOnTheServerAndInTheList()
		{
			using (Server server = new Server((path, form) => Answer(path, form, TwoProfiles)))
			{
				GameObject page = ProfilePage();
				Start.Click(page, "Cells/Cell2");
				GameObject create = Screen("Popup0_Profile_Child_Create");
				Assert.True(create.activeInHierarchy);

				Fill(create, "Zoe");
				Start.Click(create, "BtnComplete");
				Start.RunUntil(() => !create.activeInHierarchy);

				Dictionary<string, string> form = server.Form("/slp.user.account.profile.add");
				Assert.Equal("Zoe", form["pf_name"]);
				Assert.Equal("2000-01-01", form["pf_birthday"]);
				Assert.Equal("f", form["pf_gender"]);
				Assert.Equal("tok7", form["access_token"]);
				Assert.Equal(3, PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount());
				Assert.Equal("Zoe", CellName(page, 2));
				Assert.Equal(1, PlayerPrefs.GetInt("FirstRegisteredProfile"));
			}
		}

		// A new account lists a hidden entry and the default guest profile (second, "guest", 2015-01-01): its first profile
		// renames the guest profile (edit) rather than adding a second. A name already in use is refused before any request.
		[Fact]
		public void TheFirstProfileRenamesTheGuestProfileAndATakenNameIsRefused()
		{
			using (Server server = new Server((path, form) => Answer(path, form, "[{\"pf_id\":\"h0\",\"name\":\"main\",\"hidden\":\"1\"},{\"pf_id\":\"g1\",\"name\":\"guest\",\"birthday\":\"2015-01-01\"}]")))
			{
				GameObject page = ProfilePage();
				Start.Click(page, "Cells/Cell1");
				GameObject create = Screen("Popup0_Profile_Child_Create");
				Fill(create, "guest");
				Start.Click(create, "BtnComplete");
				EngineLoop.RunFrames(5);
				Assert.Equal("alert_profile_fail", Stage.AlertText());
				Stage.AlertButton("CenterButton");

				Fill(create, "Zoe");
				Start.Click(create, "BtnComplete");
				Start.RunUntil(() => !create.activeInHierarchy);

				Assert.DoesNotContain("/slp.user.account.profile.add", server.Paths);
				Assert.Equal("g1", server.Form("/slp.user.account.profile.edit")["pf_id"]);
				Assert.Equal("Zoe", server.Form("/slp.user.account.profile.edit")["name"]);
				Assert.Equal(1, PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount());
				Assert.Equal("Zoe", PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectedProfile().name);
			}
		}

		[Fact]
		public void EditModeOpensTheProfileItsChangeIsSavedAndDeleteRemovesIt()
		{
			using (Server server = new Server((path, form) => Answer(path, form, TwoProfiles)))
			{
				GameObject page = ProfilePage();
				PritevioPlatform.GetAccountManager().GetProfileManager().SetSelectProfileIndex(1);
				Start.Click(page, "Edit/BtnEdit");
				Start.Click(page, "Cells/Cell1");
				GameObject modify = Screen("Popup0_Profile_Child_Modify");
				Assert.True(modify.activeInHierarchy);
				Assert.Equal("Leo", modify.transform.Find("InputName").GetComponent<UIInput>().value);

				Start.Type(modify, "InputName", "Leon");
				Start.Click(modify, "BtnComplete");
				Start.RunUntil(() => !modify.activeInHierarchy);

				Dictionary<string, string> form = server.Form("/slp.user.account.profile.edit");
				Assert.Equal("p2", form["pf_id"]);
				Assert.Equal("Leon", form["name"]);
				Assert.Equal("2020-01-09", form["birthday"]);
				Assert.Equal("m", form["gender"]);
				Assert.Equal("Leon", CellName(page, 1));

				Start.Click(page, "Edit/BtnEdit");
				Start.Click(page, "Cells/Cell1");
				Start.Click(modify, "BtnDelete");
				Assert.Equal("Pop_profiledelete_msg", Stage.AlertText());
				Stage.AlertButton("RightButton");
				Start.RunUntil(() => !modify.activeInHierarchy);

				Assert.Equal("p2", server.Form("/slp.user.account.profile.delete")["pf_id"]);
				Assert.Equal(1, PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount());
				Assert.Equal("Mia", PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectedProfile().name);
			}
		}

		// The study time picked on the form (kind 2: 60 minutes) is sent with the new profile and kept on it.
		[Fact]
		public void TheNewProfileKeepsThePickedStudyTime()
		{
			using (Server server = new Server((path, form) => Answer(path, form, TwoProfiles)))
			{
				GameObject page = ProfilePage();
				Start.Click(page, "Cells/Cell2");
				GameObject create = Screen("Popup0_Profile_Child_Create");
				Fill(create, "Zoe");
				create.GetComponent<PopupProfileCreate>().SetStudyTime(2, "1h");
				Start.Click(create, "BtnComplete");
				Start.RunUntil(() => !create.activeInHierarchy);

				Assert.Equal("60", server.Form("/slp.user.account.profile.add").GetValueOrDefault("pf_limit_time"));
				Assert.Equal("60", PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileData("p3").limit_time);
			}
		}

		// The study time picked on the edit form (kind 2: 60 minutes) is sent with the change and kept on the profile.
		[Fact]
		public void AnEditedProfileKeepsThePickedStudyTime()
		{
			using (Server server = new Server((path, form) => Answer(path, form, TwoProfiles)))
			{
				GameObject page = ProfilePage();
				Start.Click(page, "Edit/BtnEdit");
				Start.Click(page, "Cells/Cell1");
				GameObject modify = Screen("Popup0_Profile_Child_Modify");
				modify.GetComponent<PopupProfileModify>().SetStudyTime(2, "1h");
				Start.Click(modify, "BtnComplete");
				Start.RunUntil(() => !modify.activeInHierarchy);

				Assert.Equal("60", server.Form("/slp.user.account.profile.edit").GetValueOrDefault("limit_time"));
				Assert.Equal("60", PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileData("p2").limit_time);
			}
		}
	}
}
