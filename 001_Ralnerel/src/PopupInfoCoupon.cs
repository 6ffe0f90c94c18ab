/*
 * Shows one coupon card in a popup and runs its redeem flow. Setup stores the card and looks up
 * its app's more-apps data, and RefreshView fills icon, texts and colors from that card, so Setup
 * must run first. The OK button branches three ways: guests get a join prompt, coupons whose appId
 * is "1000000001" are redeemed through a chain of requests, and other coupons open the store page
 * of their app. After redemption the chain refreshes permissions, then purchase history, then the
 * coupon list. Each step starts only after the previous one succeeds, and a failure clears the
 * popup manager. The last step may then jump to the coupon's content.
 */
using UnityEngine;

public class PopupInfoCoupon : RalnerelPopupUIView
{
	public CouponCardData couponCardData;

	public UISprite appIcon;
	public UISprite topLine;
	public UISprite bottomButton;
	/// <summary>
	/// Labels are addressed by index: 0 to 2 are title lines, 3 is app availability, 4 is the
	/// button, 5 is expiry and 6 is app info. Entries 1 and 3 are also recolored, so the array
	/// needs at least seven labels.
	/// </summary>
	public UILabel[] textArr;

	/// <summary>
	/// Used for coupons with appId "1000000001"; every other appId gets the second color.
	/// </summary>
	UnityEngine.Color32 thisAppColor = new Color32(78,202,213,255);
	UnityEngine.Color32 otherAppColor = new Color32(255,132,0,255);

	/// <summary>
	/// Filled by Setup. RefreshAppIconInfo and OnClickOkButton read it for coupons of other apps.
	/// </summary>
	private MoreAppsData moreAppsData;

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void CloseView()
	{
		base.CloseView();
	}

	public void Setup(CouponCardData couponCardData)
	{
		this.couponCardData = couponCardData;


		moreAppsData = MoreAppsDataController.GetMoreAppsData(couponCardData.appId);
	}

	public override void RefreshView()
	{
		base.RefreshView();

		ImageRefresh();
		TextRefresh();
		ColorChange();
	}

	void ImageRefresh()
	{
		string atlasName = string.Empty;

		// Four known appIds map to sprite names. Any other id leaves atlasName empty and goes to
		// SetDefaultAppIcon instead.
		if(couponCardData.appId == "1000000003")
		{
			atlasName = "icon_heart_17";
		}
		else if(couponCardData.appId == "1000000004")
		{
			atlasName = "icon_heart_18";
		}
		else if(couponCardData.appId == "1000000005")
		{
			atlasName = "icon_heart_19";
		}
		else if(couponCardData.appId == "1000000001")
		{
			atlasName = "icon_heart_20";
		}

		if(string.IsNullOrEmpty(atlasName))
		{
			SetDefaultAppIcon();
		}
		else
		{
			appIcon.spriteName = atlasName;
		}
	}

	void SetDefaultAppIcon()
	{
	}

	void ColorChange()
	{
		if(couponCardData.appId == "1000000001")
		{
			UnityEngine.Color32 color = thisAppColor;
			bottomButton.color = color;
			topLine.color = color;
			textArr[1].color = color;
			textArr[3].color = color;
		}
		else
		{
			UnityEngine.Color32 color = otherAppColor;
			bottomButton.color = color;
			topLine.color = color;
			textArr[1].color = color;
			textArr[3].color = color;
		}
	}

	void TextRefresh()
	{
		CouponStringTableController textData = PritevioPlatform.GetTableData().GetCouponStringTableController();

		// The card's first three title entries are string-table keys resolved through ReturnId, so
		// couponTextTitle must hold at least three.
		textArr[0].text = textData.ReturnId(couponCardData.couponTextTitle[0]);
		textArr[1].text = textData.ReturnId(couponCardData.couponTextTitle[1]);
		textArr[2].text = textData.ReturnId(couponCardData.couponTextTitle[2]);

		if(couponCardData.appId == "1000000001")
		{
			//사용가능 앱
			string appText = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_app_available");
			textArr[3].text = appText;

			//버튼
			string btnText = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_Btn_use");
			textArr[4].text = btnText;
		}
		else
		{
			//사용가능 앱
			string appText = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_app_others");
			textArr[3].text = appText;

			//버튼
			string btnText = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_Btn_gotouse");
			textArr[4].text = btnText;
		}

		RefreshDateText();
		RefreshAppIconInfo();
	}

	void RefreshDateText()
	{
		// If endDate fails to parse, TryParse leaves DateTime's minimum value. The day count is
		// then negative and the C_dday text is used.
		System.DateTime endDate = new System.DateTime();

		System.DateTime.TryParse(couponCardData.endDate, out endDate);

		System.TimeSpan checkTime = endDate.Subtract(System.DateTime.Now);

		// The cast truncates toward zero. With 45.7 days left dday is 45, above 30, so the full
		// end date string is shown. With 12.3 days dday is 12, and C_dday is filled with "12".
		int dday = (int)checkTime.TotalDays;

		string endDateText = string.Empty;

		if(dday > 30)
		{
			endDateText = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_enddate", new string[]{couponCardData.endDate});
		}
		else
		{
			endDateText = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_dday", new string[]{dday.ToString()});
		}

		textArr[5].text = endDateText;
	}

	void RefreshAppIconInfo()
	{
		// The coupon's own app shows a fixed table string. Other apps show the line-break text
		// from moreAppsData, which Setup must have loaded.
		if(couponCardData.appId == "1000000001")
		{
			textArr[6].text = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_available");
		}
		else
		{
			textArr[6].text = moreAppsData.moreapps_linebreak;
		}
	}

	public void OnClickOkButton()
	{
		//1. 게스트 회원일때
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
		{
			CouponStringTableController couponStrings = PritevioPlatform.GetTableData().GetCouponStringTableController();
			string message 		= couponStrings.ReturnId("C_Alert_joinfirst");
			string okButton 	= couponStrings.ReturnId("C_Btn_later");			
			string cancelButton = couponStrings.ReturnId("C_Btn_join");
			
			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(message, okButton, cancelButton, CallBackFunc, CallBackJoin);
		}
		//2. 디어라 양말 쿠폰일때
		else if(couponCardData.appId == "1000000001")
		{
			PDebug.Log("  쿠폰 사용  !!");
			// Sends the card's stored coupon code. The response goes to
			// ApiRequestCouponUseCallBack.
			ApiRequestCouponUse requestCouponUse = new ApiRequestCouponUse(couponCardData.couponData.couponCode, ApiRequestCouponUseCallBack);
			PritevioPlatform.PostRequest(requestCouponUse);
		}
		//3. 다른 앱 쿠폰일때
		else
		{
			PDebug.Log("  쿠폰 사용 가능 앱으로 이동  !!");

			// Opens the store URL of the coupon's app, tagged with the campaign source taken from
			// the more-apps entry of appId "1000000001".
			Ralnerel.RalnerelApplicationContext.GetConext().native.api.OpenAppStore(moreAppsData.GetStoreUrlWithTrackingSource(MoreAppsDataController.GetMoreAppsData("1000000001").moreapps_campaign_utm_source));
		}
	}

	//게스트 회원 회원 가입 유도
	private void CallBackFunc()
	{
	}
	//게스트 회원 회원 가입 유도
	private void CallBackJoin()
	{
		CloseView();
		PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
	}

	//2. 디어라 앱일때 성공콜백
	void ApiRequestCouponUseCallBack(ApiResultData aRd)
	{
		// On success the popup closes and the permission refresh starts the follow-up chain. On
		// failure a not-usable alert is shown, flagged with PreventEasyClose.
		CouponUseResultData cuRd = aRd as CouponUseResultData;

		if(cuRd.Success()) 
		{
			CloseView();

			PritevioPlatform.PermissionManager.PermissionController.RequestPermission(ApiRequestEpisodePermissionListCallBack);
		}
		else
		{	
			CouponStringTableController couponStrings = PritevioPlatform.GetTableData().GetCouponStringTableController();
			string message 		= couponStrings.ReturnId("C_alert_notuse");
			string okButton 	= couponStrings.ReturnId("C_btn_confirm");			
			
			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(message, okButton, CallBackFunc)
				.PreventEasyClose();
		}
	}
	
	/// <summary>
	/// Second link of the chain: once permissions are refreshed, it requests the purchase history.
	/// On failure it logs and calls Clear on the popup manager.
	/// </summary>
	private void ApiRequestEpisodePermissionListCallBack(ApiResultData aRd)
	{
		if (aRd.Success())
		{
			PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory(ApiRequestPurchaseHistoryCallBack);
		}
		else
		{
			Debug.Log("쿠폰사용성공, ApiRequestEpisodePermissionListCallBack 실패");
			
			PritevioPlatform.GetRalnerelPopupManager().Clear();
		}
	}
	
	/// <summary>
	/// Third link: fetches the user's coupon list after purchase history succeeds.
	/// </summary>
	private void ApiRequestPurchaseHistoryCallBack(ApiResultData aRd)
	{
		if (aRd.Success())
		{
			ApiRequestMyCouponList apiRequestMyCouponList = new ApiRequestMyCouponList(ApiRequestMyCouponListCallBack);
			PritevioPlatform.PostRequest(apiRequestMyCouponList);
		}
		else
		{
			Debug.Log("쿠폰사용성공, ApiRequestPurchaseHistoryCallBack 실패");
			
			PritevioPlatform.GetRalnerelPopupManager().Clear();
		}	
	}
	
	/// <summary>
	/// Last link: rebuilds the coupon page from the updated list, then shows the follow-up alert
	/// for this coupon type.
	/// </summary>
	private void ApiRequestMyCouponListCallBack(ApiResultData aRd)
	{
		if (aRd.Success())
		{
			PageCoupon cur = PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().Get("Popup_Page_Coupon", false) as PageCoupon;
			cur.Setup();
			cur.RefreshView();
			
			NextFlowToCouponType();
		}
		else
		{
			Debug.Log("쿠폰사용성공, ApiRequestMyCouponListCallBack 실패");
			
			PritevioPlatform.GetRalnerelPopupManager().Clear();
		}
	}

	void NextFlowToCouponType() // 쿠폰 사용 후 이동
	{
		string goPageType = couponCardData.skinImageType;
		var couponStrings = PritevioPlatform.GetTableData().GetCouponStringTableController();

		// Types pass, epall and default get only a confirmation. Every other type gets two
		// buttons, with null for the first and AlertPopupCallbackGoToEp for the second.
		if(goPageType == "pass"
		   || goPageType == "epall"
		   || goPageType == "default")
		{
			string message = couponStrings.ReturnId("C_alert_enrollfinish");
			string yesButton = couponStrings.ReturnId("C_btn_confirm");
			
			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(message, yesButton, null)
				   .PreventEasyClose();
		}
		else
		{
			string message = couponStrings.ReturnId("c_Alert_enrolled");
			string noButton = couponStrings.ReturnId("C_Btn_lateruse");
			string yesButton = couponStrings.ReturnId("C_btn_nowuse");
			
			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(message, noButton, yesButton, null, AlertPopupCallbackGoToEp)
				   .PreventEasyClose();
		}
	}

	private void AlertPopupCallbackGoToEp()
	{
		string goPageType = couponCardData.skinImageType;

		// Each case resolves a level and a step id from the card and opens that step; an empty id
		// skips navigation, and unknown types only log. ep and eps derive both from an episode id.
		// step and steps take the step id directly but still look up the level through an episode
		// id.
		switch(goPageType)
		{
			case "ep": // ep
			{
				if(!string.IsNullOrEmpty(couponCardData.epId))
				{
					string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(couponCardData.epId);
					int goLv = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(couponCardData.epId);
					GoToPage(goLv, stepId);
				}
			}
			break;
			case "eps": // eps
			{
				if(couponCardData.epIdBundle != null && couponCardData.epIdBundle.Length > 0 && !string.IsNullOrEmpty(couponCardData.epIdBundle[0]))
				{
					string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(couponCardData.epIdBundle[0]);
					int goLv = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(couponCardData.epIdBundle[0]);
					GoToPage(goLv, stepId);
				}
			}
			break;
			case "step": // step
			{
				if(!string.IsNullOrEmpty(couponCardData.stepId))
				{
					string goId = couponCardData.stepId;
					int goLv = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(couponCardData.epId);
					GoToPage(goLv, goId);
				}
			}
			break;
			case "steps": // steps
			{
				if(couponCardData.stepIdBundle != null && couponCardData.stepIdBundle.Length > 0 && !string.IsNullOrEmpty(couponCardData.stepIdBundle[0]))
				{
					string goId = couponCardData.stepIdBundle[0];
					int goLv = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(couponCardData.productData.episodeIdBundle[0]);
					GoToPage(goLv, goId);
				}
			}
			break;
			default:
				Debug.Log("coupon dla go to page : default");
				break;
		}
	}
	
	/// <summary>
	/// Closes the page modal currently shown, then asks the page selector to open step goId at
	/// level goLv.
	/// </summary>
	private void GoToPage(int goLv, string goId)
	{
		PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().GetCurrentPopup().CloseView();
		Debug.Log("coupon obbevo go to page");
		PritevioPlatform.GetPageSelector().CallStepInfo(goLv, goId);
	}
}
