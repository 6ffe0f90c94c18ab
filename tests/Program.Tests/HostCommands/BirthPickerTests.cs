using Program.Tests.PlatformFlows.SignUpProfilesAndShop;
using UnityEngine;
using Xunit;

namespace Program.Tests.HostCommands
{
	/// <summary>The new-profile form's birthday picker scrolled with the Host's down/move/up.</summary>
	[Collection("engine")]
	public class BirthPickerTests : EngineTest
	{
		[Fact]
		public void DraggingThePickersColumnsChoosesTheBirthday()
		{
			Stage.Platform();
			Stage.MainScene();
			Stage.Bundle(TypePopupBundleSetup.PageModal, "PageModal", "Popup0_Profile_Child_Create");
			Stage.Bundle(TypePopupBundleSetup.Popup, "Popup", "Toast_Input_ProfileBirthSelectScroll");
			new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>(); // the Host scenes' camera: the UI at the screen's centre, 640 360
			GameObject create = PageModalController.Show("Popup0_Profile_Child_Create", PageModalController.PageFlag.OverTop).gameObject;
			Host.Command("click Popup0_Profile_Child_Create/BtnBirth");
			Host.Command("down Toast_Input_ProfileBirthSelectScroll/Year");
			Host.Command("move 640 1110"); // up five rows of 150
			Host.Command("up");
			Host.Command("down Toast_Input_ProfileBirthSelectScroll/Day");
			Host.Command("move 640 660"); // up two rows
			Host.Command("up");
			Host.Command("click Toast_Input_ProfileBirthSelectScroll/BtnOk");
			Assert.Equal("2005/1/3", create.transform.Find("BtnBirth/Label").GetComponent<UILabel>().text);
		}
	}
}
