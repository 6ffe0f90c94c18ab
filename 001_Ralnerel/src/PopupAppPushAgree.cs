/*
 * Asks whether to allow app push notifications for a more-apps entry, records the answer and shows
 * a matching toast. Setup must supply the MoreAppsData before ShowPopup, since RefreshView reads
 * its line-broken name and ID. Either button stores the choice and closes. ClosePopup then shows
 * the yes or no toast, and the toast's end callback moves the flow on to attendance.
 */
using UnityEngine;
using TapjoyUnity;

public class PopupAppPushAgree : PageModalComponent
{
	MoreAppsData moreAppData;
	public UISprite appIcon;
	public UILabel appName;
	/// <summary>
	/// Defaults to false, so a close that bypasses both buttons shows the no toast.
	/// </summary>
	private bool appPushAgree;
	public void RefreshView()
	{
		appName.text = moreAppData.moreapps_linebreak;
		// Listed IDs each map to an icon sprite; any other ID falls back to icon_heart_17.
		if (moreAppData.moreapps_id == "1000000001") 
		{
			appIcon.spriteName = "icon_heart_20";		
		}
		else if (moreAppData.moreapps_id == "1000000003")
		{
			appIcon.spriteName = "icon_heart_17";		
		}
		else if (moreAppData.moreapps_id == "1000000004")
		{
			appIcon.spriteName = "icon_heart_18";		
		}
		else if (moreAppData.moreapps_id == "1000000005")
		{
			appIcon.spriteName = "icon_heart_19";		
		}
		else 
		{
			appIcon.spriteName = "icon_heart_17";		
		}
	}


    public override void ShowPopup()
    {
        base.ShowPopup();
		RefreshView ();
    }
    
	public override void ClosePopup()
	{
		base.ClosePopup();
		OpenToastPopup ();		
	}

	public void Setup(MoreAppsData moreAppData)
	{
		this.moreAppData = moreAppData;
	}

    public void OnClickYes()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        appPushAgree = true;
        SetRecordUserSelect(appPushAgree);
        ClosePopup();
    }

    public void OnClickNo()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        appPushAgree = false;
		SetRecordUserSelect(appPushAgree);
		ClosePopup();
    }

	private void SetRecordUserSelect(bool agree)
	{		
		// The offline-mode allow state is saved before the native agreement is set.
		PritevioPlatform.GetAppManager ().GetAppPushController ().SaveOffLineModePushAllow ();
		PritevioPlatform.GetAppManager ().GetAppPushController ().SetNativeAppPushAgree (agree);
	}

	private void OpenToastPopup()
	{
		if (appPushAgree) 
		{
			IRalnerelCallbackEvent pickToastPopup = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup0 ToastMessagePopup");
			// The adapter ties the picked toast popup to CallBackToastPopupEnd; the two branches
			// differ only in the message key.
			RalnerelCallbackAdapter ralnerelAdapter = new RalnerelCallbackAdapter(CallBackToastPopupEnd);
			ralnerelAdapter.SetupSystem(pickToastPopup);
			ToastMessagePopup useToastPopup = pickToastPopup as ToastMessagePopup;

			ToastPopupController.Show("Popup0 ToastMessagePopup");
			useToastPopup.PushToastMessage("Toast_push_yes");
		}
		else
		{
			IRalnerelCallbackEvent pickToastPopup = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup0 ToastMessagePopup");
			RalnerelCallbackAdapter ralnerelAdapter = new RalnerelCallbackAdapter(CallBackToastPopupEnd);
			ralnerelAdapter.SetupSystem(pickToastPopup);
			ToastMessagePopup useToastPopup = pickToastPopup as ToastMessagePopup;

			ToastPopupController.Show("Popup0 ToastMessagePopup");
			useToastPopup.PushToastMessage("Toast_push_no");
		}
	}
	void CallBackToastPopupEnd()
	{
		PDebug.Log("CallBackToastPopupEnd");
		// 퀘스트 시작 - 출석부 오픈
		PritevioPlatform.GetFlowController().NextFlow(FlowName.attendance);
	}
}
