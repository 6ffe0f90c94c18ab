/*
 * Creates the promotion popup and notice from prefabs and decides at startup which promotion to
 * show. OpenPromotionPopup runs only on the first main landing, online and after the splash scene.
 * It prefers the app "1000000001" when its popup is open; otherwise it picks a random recommended
 * app that passes the checkbox opt-out check, and if neither applies it ends the flow at once.
 * When a popup opens, Callback is subscribed to OnEndPromotion, so PopupPromotion.Close, through
 * OnEvent, reaches FlowEnd, which unsubscribes and advances the app flow. OpenPromotionNotice
 * chooses the same way but reuses the stored recommended id.
 */
using System;
using UnityEngine;

public class PromotionController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the popup and notice reach this controller through it.
	/// </summary>
	public static PromotionController instance;

	public PopupPromotion popupPromotion;

	public PopupPromotionNotice popupPromotionNotice;

	public string prefabPath;

	/// <summary>
	/// Chosen in OpenPromotionPopup and reused by OpenPromotionNotice, so the notice depends on the
	/// popup having run first.
	/// </summary>
	public string recommandRandomAppId;

	public PromotionPopupData promotionPopupData;

	public PromotionNoticeData promotionNoticeData;

	public delegate void delegateCallBackEvent();

	/// <summary>
	/// Raised by OnEvent, which PopupPromotion.Close calls.
	/// </summary>
	public event delegateCallBackEvent OnEndPromotion;

	CheckPopupVisibleInPeriod checkPopupVisibleInPeriod = new CheckPopupVisibleInPeriod();

	void Awake ()
	{
		instance = GetComponent<PromotionController> ();

		// Both prefabs are cloned and deactivated so nothing is visible before Open, then parented
		// here with zero offset and unit scale.
		GameObject promotionObj = Resources.Load ("Prefabs/Popup/Popup_Promotion") as GameObject;
		GameObject promotionNoticeObj = Resources.Load ("Prefabs/Popup/Popup_PromotionNotice") as GameObject;
		promotionObj = Instantiate (promotionObj) as GameObject;
		promotionNoticeObj = Instantiate (promotionNoticeObj) as GameObject;

		if (promotionObj.activeSelf) {
			promotionObj.SetActive (false);
		}
		if (promotionNoticeObj.activeSelf) {
			promotionNoticeObj.SetActive (false);
		}

		promotionObj.transform.parent = transform;
		promotionNoticeObj.transform.parent = transform;
		promotionObj.transform.localPosition = Vector3.zero;
		promotionObj.transform.localScale = Vector3.one;
		promotionNoticeObj.transform.localPosition = Vector3.zero;
		promotionNoticeObj.transform.localScale = Vector3.one;

		popupPromotion = promotionObj.GetComponent<PopupPromotion> ();
		popupPromotionNotice = promotionNoticeObj.GetComponent<PopupPromotionNotice> ();
	}

	public void OnEvent ()
	{		
		if (OnEndPromotion != null) {
			OnEndPromotion ();
		}
	}

	public void OpenPromotionPopup ()
	{
		// Outside the first online landing from the splash scene, the promotion step is skipped
		// and the flow advances immediately.
		if (SystemGlobal.firstMainLanding == false || SystemGlobal.offlineMode == true || !SystemGlobal.preLoadSceneName.Equals ("OBBEVO_SplashScene")) {
			FlowEnd (FlowName.promotion_bottom);
			return;
		}

		PlatformUiCamera.Instance.SystemUICameraSetActive (true, false);

		recommandRandomAppId = DownloadAppCheck.Instance.GetRecommendRandomAppId ();
		// The random id is also shared with the notice state.
		PritevioPlatform.GetCheckOpenPromotionNotice ().recommandRandomAppId = recommandRandomAppId;

		// 1. OBBEVO 고정
		if (PritevioPlatform.GetTableData ().GetPromotionDataController ().IsOpenPromotionPopup ("1000000001")) {
			// Resets the notice dismissal flag every time a popup is opened.
			PritevioPlatform.GetCheckOpenPromotionNotice ().isClose = false;
			promotionPopupData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupData ("1000000001");
			PritevioPlatform.GetCheckOpenPromotionNotice ().promotionId = promotionPopupData.promotionId;
			popupPromotion.Setup (MoreAppsDataController.GetMoreAppsData ("1000000001"), false);
			popupPromotion.Open ();
			// Subscribed only when a popup actually opens; FlowEnd removes it again.
			OnEndPromotion += Callback;
		}
		// 2. 추천앱
		else if (PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupData (recommandRandomAppId) != null
			&& checkPopupVisibleInPeriod.IsPopupVisibleInPeriod ("PopupPromotion", 3)
			&& DownloadAppCheck.Instance.CanOpenLeadDownloadPopup ()) {
			PritevioPlatform.GetCheckOpenPromotionNotice ().isClose = false;						
			// After this, the splash-scene test fails, so a later call skips straight to FlowEnd.
			SystemGlobal.preLoadSceneName = "Obbevo_Main_Scene";			
			promotionPopupData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupData (recommandRandomAppId);
			// Only the recommended-app popup offers the opt-out checkbox.
			popupPromotion.Setup (MoreAppsDataController.GetMoreAppsData (recommandRandomAppId), true);
			popupPromotion.Open ();
			OnEndPromotion += Callback;
		} else {
			FlowEnd (FlowName.promotion_bottom);
			return;
		}
	}

	public void OpenPromotionNotice ()
	{
		if (SystemGlobal.firstMainLanding == false || SystemGlobal.offlineMode == true) {
			return;
		}

		PlatformUiCamera.Instance.SystemUICameraSetActive (true, false);

		// 1. OBBEVO 고정
		if (PritevioPlatform.GetTableData ().GetPromotionDataController ().IsOpenPromotionPopup ("1000000001") &&
		    !PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser ()) {
			promotionPopupData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupData ("1000000001");
			promotionNoticeData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionNoticeDataByPromotionId (promotionPopupData.promotionId);
			instance.popupPromotionNotice.Setup (promotionNoticeData, false);
			instance.popupPromotionNotice.Open ();
		}
		// 2. 추천앱
		else if (DownloadAppCheck.Instance.CanOpenLeadDownloadPopup () &&
		         PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupData (recommandRandomAppId) != null) {
			promotionNoticeData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionNoticeData (recommandRandomAppId);
			instance.popupPromotionNotice.Setup (promotionNoticeData, false);
			instance.popupPromotionNotice.Open ();
		}
	}

	/// <summary>
	/// Runs when the popup closes and moves the flow past the promotion step.
	/// </summary>
	void Callback ()
	{		
		FlowEnd (FlowName.promotion_bottom);
	}

	public void FlowEnd (FlowName flowName)
	{		
		// Unsubscribes under the same online, first-landing conditions in which the subscription
		// could have been made.
		if (SystemGlobal.offlineMode == false && SystemGlobal.firstMainLanding == true) {
			instance.OnEndPromotion -= Callback;
		}

		PlatformUiCamera.Instance.SystemUICameraSetActive (true, false);
		// Called on every path, whether or not a popup was shown, so the app flow always
		// continues.
		PritevioPlatform.GetFlowController ().NextFlow (flowName);		
	}
}
