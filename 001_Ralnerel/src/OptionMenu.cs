/*
 * Drives the settings page: ShowPopup logs the screen and calls RefreshView. RefreshView rebuilds
 * every control from the build environment, the account state and the stored preferences, and
 * hooks the radio and switch callbacks to the Select handlers; ClosePopup unhooks them again.
 * Button handlers play a touch sound, then either load a web page or, for account actions, check
 * network access and the login record before opening a popup. Each preference handler saves its
 * value through ObbevoPreference and redraws its control, so the page stays in step with what was
 * stored.
 */
using UnityEngine;
using System.Collections.Generic;
using Ralnerel;

public class OptionMenu : PageModalComponent
{
	public UILabel labelLoginID;
	public string strBaseLangKey = string.Empty;
	public string strPushKey = string.Empty;
	public UILabel labelVersion;
	
	public Radiobutton baseLangRadioButton;
	public Radiobutton epVoiceRadioButton;
	public Radiobutton epSubTitleRadioButton;
	public SwitchButton epSubTitleSwitchButton;
	public SwitchButton bgSoundSwitchButton;
	public SwitchButton pushMessageSwitchButton;
	
	public UIGrid[] gridButtonArray;
	public GameObject[] objButtonArray;
	public GameObject[] objButtonTextArray;
	public UISprite[] spriteArrowArray;
	
	public GameObject PlatformLang;
		
	public override void ShowPopup()
	{
		base.ShowPopup ();
		GASendLog.SendScreen("settings");
		
		RefreshView();
	}
	
	public override void HidePopup()
	{
		base.HidePopup ();
	}
	
	public override void ClosePopup()
	{
		base.ClosePopup ();
		
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		
		// Clearing the callbacks on close means taps on these controls change no preferences while
		// the page is closed; RefreshView assigns them again on the next ShowPopup.
		epVoiceRadioButton.CallBackSelectButton = null;
		epSubTitleRadioButton.CallBackSelectButton = null;
		epSubTitleSwitchButton.CallBackSelectButton = null;
		bgSoundSwitchButton.CallBackSelectButton = null;
		pushMessageSwitchButton.CallBackSelectButton = null;
	}

	static private Dictionary<string, int> icon_yen;

	public void RefreshView()
	{
		PlatformLang.SetActive (false);
		
		string b_type;
		b_type = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;

		// Every build type other than "en" shows the first option of both the voice and subtitle
		// radios, and an "en" build hides it; SetButtonActive also repositions that radio's own
		// grid.
		if(b_type != "en")
		{
			epVoiceRadioButton.SetButtonActive(0, true);
			epSubTitleRadioButton.SetButtonActive(0, true);
		}
		else
		{
			epVoiceRadioButton.SetButtonActive(0, false);
			epSubTitleRadioButton.SetButtonActive(0, false);
		}
		
		// The outer grids are repositioned after those visibility changes so the remaining rows
		// close up.
		for(int i = 0 ; i < gridButtonArray.Length ; i++)
		{
			gridButtonArray[i].Reposition();
		}
		
		// Members see the account buttons and the login-info label, while guests get every button
		// in objButtonArray hidden and the guest label instead.
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember() == false)
		{
			for(int i = 0 ; i < objButtonArray.Length ; i++)
			{
				objButtonArray[i].SetActive(true);
			}
			
			labelLoginID.text = PritevioPlatform.GetLocalizeManager().ReturnId("Set_loginfo");
			
			switch(PritevioPlatform.GetAccountManager().GetSignPathType())
			{
			case "slp":
			case "google":
			case "facebook":
				break;
			}
			
			if(PritevioPlatform.GetAccountManager().GetSignPathType() != "slp")
			{
			}
		}
		else
		{
			for(int i = 0 ; i < objButtonArray.Length ; i++)
			{
				objButtonArray[i].SetActive(false);
			}
			
			labelLoginID.text = PritevioPlatform.GetLocalizeManager().ReturnId("Set_guestinfo");
		}
		
		string Buildtype = string.Empty;
		string arrLanguage = string.Empty;
		// Both parts are fixed here, so the version label always reads "2.6.3_47.01_Live_g".
		Buildtype = "Live";
		arrLanguage = "g";
		labelVersion.text = "2.6.3_47.01_" + Buildtype + "_" + arrLanguage;
		
		// A missing key is seeded with 0, so the read below yields 0 on a first run; writing the
		// read value back leaves the stored value as it was.
		if(PlayerPrefs.HasKey(strBaseLangKey) == false)
		{
			PlayerPrefs.SetInt(strBaseLangKey, 0);
		}
		
		int baseLang = PlayerPrefs.GetInt(strBaseLangKey);
		
		PlayerPrefs.SetInt(strBaseLangKey, baseLang);
		
		ShopDataController ShopProductController = PritevioPlatform.GetTableData().GetShopDataController ();
		ShopProductData LanguagePackage = ShopProductController.GetLanguagePackage ();
		
		// Each callback is assigned before the stored value is shown. SelectRadioButton and
		// ChangeSwitchButton only redraw and never invoke the callback, so showing a value does
		// not write it back.
		epVoiceRadioButton.CallBackSelectButton = SelectVoice;
		epVoiceRadioButton.LockButton(1, false);
		// The stored voice language and caption type are used directly as radio indexes, matching
		// SelectVoice and SelectSubTitle, where 0 is main and 1 is sub.
		epVoiceRadioButton.SelectRadioButton(PritevioPlatform.GetAppManager().GetObbevoPreference().GetVoiceLang());
		
		epSubTitleRadioButton.CallBackSelectButton = SelectSubTitle;
		epSubTitleRadioButton.LockButton(1, false);
		epSubTitleRadioButton.SelectRadioButton(PritevioPlatform.GetAppManager().GetObbevoPreference().GetCaptionType());
		
		epSubTitleSwitchButton.CallBackSelectButton = SelectSubTitleOnOff;
		epSubTitleSwitchButton.ChangeSwitchButton(PritevioPlatform.GetAppManager().GetObbevoPreference().IsCaptionOn());
		
		bgSoundSwitchButton.CallBackSelectButton = SelectBGSound;
		
		// Showing the BGM preference also acts on it: the main BGM is played when it is on and
		// stopped when it is off, on every refresh.
		if(PritevioPlatform.GetAppManager().GetObbevoPreference().IsBgmOn() == true)
		{
			bgSoundSwitchButton.ChangeSwitchButton(true);
			ObbevoSoundPlayer.PlayMainBgm();
		}
		else
		{
			bgSoundSwitchButton.ChangeSwitchButton(false);
			ObbevoSoundPlayer.StopBgm();
		}
		
		// Push consent is read differently by country: in "kr" only a stored 1 counts as on, and
		// elsewhere every value except 2 does. A stored 0, for example, shows off in "kr" and on
		// in any other country.
		string country = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().country;
		int pushAllowValue = PritevioPlatform.GetAppManager().GetAppPushController().GetAppPushAllow();
		bool isPushOn;
		if(country == "kr")
		{
			if(pushAllowValue == 1)
				isPushOn = true;
			else
				isPushOn = false;
		}
		else
		{
			if(pushAllowValue == 2)
				isPushOn = false;
			else
				isPushOn = true;
		}
		PDebug.Log("pushAllowValue :"+isPushOn);
		pushMessageSwitchButton.CallBackSelectButton = SelectPushMessage;
		pushMessageSwitchButton.ChangeSwitchButton(isPushOn);
	}
	
	public void SelectLoginInfo()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_LoginInfo");
		UserLog.ROUTE_ACCOUNT_JOIN = "option menu"; 
	}
	
	/// <summary>
	/// Offline, a network alert is shown. Online, the password popup opens only for an account with
	/// a login record that signed in through "slp"; every other case returns silently.
	/// </summary>
	public void SelectChangePassword()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		if (RalnerelApplicationContext.GetConext ().native.api.IsNetworkAccess ()) 
		{
			if(PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false)
				return;
			
			if(PritevioPlatform.GetAccountManager().GetSignPathType() != "slp")
				return;
			
			PritevioPlatform.GetPopupManager().PopupShowEvent("Popup0_Change_Password");
		}
		else 
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}
	
	public void SelectMyTicket()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		if (RalnerelApplicationContext.GetConext ().native.api.IsNetworkAccess ()) 
		{
			if(PritevioPlatform.GetAccountManager ().IsCheckLoginRecord() == false)
				return;
			
			PageModalShop1 Shop = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Shop") as PageModalShop1;
			PageModalController.Show ("PageModal_Shop",PageModalController.PageFlag.SingleTop);
			
			UserLog.ROUTE_GOTO_SHOP = "Option Page - My Purchase History Btn";
		}
		else 
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}
	
	public void SelectUserAgreement()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		WebviewPlugin.Load(OBBEVOServiceClient.Web.term);
	}
	
	public void SelectProtectivePolicy()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		WebviewPlugin.Load(OBBEVOServiceClient.Web.privacy);
	}
	
	public void SelectFAQ()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		WebviewPlugin.Load(OBBEVOServiceClient.Web.faq);
	}
	
	/// <summary>
	/// Opening the leave popup needs network access and a login record, but unlike password change
	/// it accepts any sign-in path.
	/// </summary>
	public void SelectLeave()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		if (RalnerelApplicationContext.GetConext ().native.api.IsNetworkAccess ()) 
		{
			if(PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false)
				return;
			PritevioPlatform.GetPopupManager().PopupShowEvent("Popup0_Leave");
		}
		else 
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}
	
	public void SelectBaseLang(int nIndex, bool isLock = false)
	{
	}
	
	/// <summary>
	/// Redraws the radio, then saves index 0 as the main and 1 as the sub voice language; any other
	/// index changes only the display.
	/// </summary>
	public void SelectVoice(int nIndex, bool isLock = false)
	{
		epVoiceRadioButton.SelectRadioButton(nIndex);
		
		switch(nIndex)
		{
		case 0:
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetMainVoiceLang();
			break;
		case 1:
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetSubVoiceLang();
			break;
		}
	}
	
	public void SelectSubTitle(int nIndex, bool isLock = false)
	{
		epSubTitleRadioButton.SelectRadioButton(nIndex);
		
		switch(nIndex)
		{
		case 0:
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetMainCaption();
			break;
		case 1:
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetSubCaption();
			break;
		}
	}
	
	/// <summary>
	/// Saves the caption state and redraws the switch. When this is called from a switch tap, the
	/// switch already shows isOn, so the redraw changes nothing.
	/// </summary>
	public void SelectSubTitleOnOff(bool isOn)
	{
		if(isOn == true)
		{
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetCaptionOn();
			epSubTitleSwitchButton.ChangeSwitchButton(true);
		}
		else
		{
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetCaptionOff();
			epSubTitleSwitchButton.ChangeSwitchButton(false);
		}
	}
	
	public void SelectVersion()
	{
		
	}
	
	public void SelectBGSound(bool isOn)
	{
		if(isOn == true)
		{
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetBgmOn();
			bgSoundSwitchButton.ChangeSwitchButton(true);
			ObbevoSoundPlayer.PlayMainBgm();
		}
		else
		{
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetBgmOff();
			bgSoundSwitchButton.ChangeSwitchButton(false);
			ObbevoSoundPlayer.StopBgm();
		}
	}
	
	/// <summary>
	/// The two branches differ only in the analytics label and the toast key. The consent value
	/// goes to the native push controller, then the shared toast popup is shown and given the
	/// message.
	/// </summary>
	public void SelectPushMessage(bool isOn)
	{
		if(isOn == true)
		{
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.on);
			PritevioPlatform.GetAppManager().GetAppPushController().SetNativeAppPushAgree(isOn);

			ToastPopupComponent Popup0ToastMessagePopup = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup0 ToastMessagePopup");
			ToastMessagePopup Popup0ToastMessagePopupComponent = Popup0ToastMessagePopup as ToastMessagePopup;
			ToastPopupController.Show ("Popup0 ToastMessagePopup");
			Popup0ToastMessagePopupComponent.PushToastMessage("Toast_push_yes");
		}
		else
		{
			Debug.LogError("isOn : " + isOn);
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.off);
			PritevioPlatform.GetAppManager().GetAppPushController().SetNativeAppPushAgree(isOn);

			ToastPopupComponent Popup0ToastMessagePopup = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup0 ToastMessagePopup");
			ToastMessagePopup Popup0ToastMessagePopupComponent = Popup0ToastMessagePopup as ToastMessagePopup;
			ToastPopupController.Show ("Popup0 ToastMessagePopup");
			Popup0ToastMessagePopupComponent.PushToastMessage("Toast_push_no");
		}
	}
}
