/*
 * Shows a one-button promotion popup whose content comes from a promotion table row. One Setup
 * overload looks the row up by app id and the other by promotion id, and one of them must run
 * before Open. Open shows the popup and logs a screen view. It takes the banner from the shared
 * image pool or downloads it in a coroutine. A button tap is routed by the text before the first
 * underscore of the stored action to an in-app purchase, an app-store link or a page jump. Close
 * removes the download indicator, hides the popup and tells PromotionController the promotion has
 * ended.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using Ralnerel;
using Ralnerel.Billing;

public class PopupPromotion : MonoBehaviour, RALNERELPromotion
{

		/// <summary>
		/// Shows the banner, filled either from the image pool or from the download in
		/// WebImageLoad.
		/// </summary>
		[SerializeField]
		public
		UITexture appTexture;

		/// <summary>
		/// Container for the opt-out checkbox; it is visible only when Setup is called with the
		/// checkbox flag set.
		/// </summary>
		[SerializeField]
		public
		GameObject checkBox;

		/// <summary>
		/// Tick mark inside the checkbox: hidden when the checkbox is shown and turned on when it
		/// is tapped.
		/// </summary>
		[SerializeField]
		public
		GameObject check;

		/// <summary>
		/// Prefab that is cloned under progressIndicatorRootParent while the banner downloads.
		/// </summary>
		[SerializeField]
		public
		GameObject progressIndicator;

		[SerializeField]
		public
		GameObject progressIndicatorRootParent;

		/// <summary>
		/// Component of the cloned indicator; it is destroyed after a successful download or on
		/// Close.
		/// </summary>
		[SerializeField]
		public
		WebviewProgress webviewProgress;

		[SerializeField]
		public
		GameObject buttonObject;

		[SerializeField]
		public
		UILabel buttonLabel;

		/// <summary>
		/// SetButtonState keeps y and z from the entry at the given index and replaces x; this
		/// class only uses index 0.
		/// </summary>
		[SerializeField]
		public
		Vector3[] buttonDefaultPos;

		public delegate void deleOneButtonEvent (string mainEvent, string mainEventDetailTab);

		/// <summary>
		/// Static and reassigned on every tap just before it is invoked, so it holds the handler of
		/// the most recent tap.
		/// </summary>
		public static deleOneButtonEvent oneButtonCallBackResult;

		public delegate void OnFinishBilling ();

		/// <summary>
		/// Optional hook, called once the purchase-history request returns, whether it succeeded or
		/// not.
		/// </summary>
		public OnFinishBilling onFinishBilling;

		/// <summary>
		/// Set only for "type_event" buttons; the part before the first underscore chooses the
		/// handler and, for purchases, the rest is the product id.
		/// </summary>
		string mainEvent;

		string mainEventDetailTab;

		/// <summary>
		/// Written by PurchaseProcess and read by every later billing callback and log in the
		/// purchase chain.
		/// </summary>
		string productId;

		PromotionPopupData promotionPopupData;

		Texture2D mTex = null;

		/// <summary>
		/// Set only by the app-id Setup overload; the promotion-id overload leaves the previous
		/// value in place, and the app-id logging switches read it.
		/// </summary>
		MoreAppsData moreAppsData;

		/// <summary>
		/// url and imgId are copied from the table row in Open so that the download coroutine can
		/// use them.
		/// </summary>
		string url;

		string imgId;

		/// <summary>
		/// Saves the checkbox opt-out under this type's name, "PopupPromotion", which is the key
		/// PromotionController checks.
		/// </summary>
		CheckPopupVisibleInPeriod checkPopupVisibleInPeriod = new CheckPopupVisibleInPeriod ();

		public void Open ()
		{
				// Without a table row from Setup, Open does nothing and the popup stays hidden.
				if (promotionPopupData == null) {
						return;
				}

				gameObject.SetActive (true);
				ObbevoSoundPlayer.PlaySoundEff ("06_event_popup");

				if (promotionPopupData != null) {
						url = promotionPopupData.imageUrl;
						imgId = promotionPopupData.imgId;
						CheckImagePool ();
				}

				// Logs the screen view even when the image is still downloading.
				OBBEVOScreenLogEvent ();
		}

		/// <summary>
		/// A promotion id chooses a builder-based screen name; without one, one of four fixed app
		/// ids chooses the name. Any other id logs nothing.
		/// </summary>
		void OBBEVOScreenLogEvent ()
		{
				if (!string.IsNullOrEmpty (promotionPopupData.promotionId)) {
						switch (promotionPopupData.promotionId) {
						case "1month_sale_promotion":
								GASendLog.CreateBuilder ().SetScreenName ("sale_1monthpass").SendScreenLog ();
								break;
						case "leadplay_promotion":
								GASendLog.CreateBuilder ().SetScreenName ("gotoplay_level34").SendScreenLog ();
								break;
						}

				} else {
						switch (moreAppsData.moreapps_id) {
						case "1000000001":
								GASendLog.SendScreen ("event_promo_obbevo", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
								break;

						case "1000000003":
								GASendLog.SendScreen ("event_promo_lwd1", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
								break;

						case "1000000004":
								GASendLog.SendScreen ("event_promo_lwd2", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
								break;

						case "1000000005":
								GASendLog.SendScreen ("event_promo_lwd3", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
								break;
						}
				}
		}

		public void Close ()
		{
				
				// Stopping by name works because CheckImagePool started the coroutine with the
				// string overload.
				StopCoroutine ("WebImageLoad");
				if (webviewProgress != null) {
						Destroy (webviewProgress.gameObject);
				}
				ObbevoSoundPlayer.PlaySoundEff ("04_event_back");
				gameObject.SetActive (false);
				// Fires OnEndPromotion; during startup its subscriber moves the app flow on, so
				// every close path ends the promotion step.
				PromotionController.instance.OnEvent ();
				CloseEventLog ();
		}

		public void Setup (MoreAppsData _moreAppsData, bool _isCheckBox)
		{
				// 광고 데이터 ID에 맞는 데이터 태이블 가져오기
				moreAppsData = _moreAppsData;
				// If no row matches, the button and checkbox keep their previous state and Open
				// becomes a no-op.
				promotionPopupData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupData (moreAppsData.moreapps_id);
				if (promotionPopupData == null)
						return;

				//버튼 정보 세팅
				SetupButton ();

				// 체크박스
				CheckBoxSet (_isCheckBox);
		}

		/// <summary>
		/// Looks the row up by promotion id; moreAppsData is not touched here.
		/// </summary>
		public void Setup (string _promotionId, bool _isCheckBox)
		{				
				// 광고 데이터 ID에 맞는 데이터 태이블 가져오기
				promotionPopupData = PritevioPlatform.GetTableData ().GetPromotionDataController ().GetPromotionPopupDataByPromotionId (_promotionId);
				if (promotionPopupData == null)
						return;

				//버튼 정보 세팅
				SetupButton ();

				// 체크박스
				CheckBoxSet (_isCheckBox);
		}

		void SetupButton ()
		{
				// Both action types set the localized label and the button's color, width and x
				// position. Only "type_event" also stores the action that OnClickDownloadButton
				// dispatches on.
				if (promotionPopupData.buttonEvent.actionType == "type_cancel") {
						// MultiLanguage
						string stringId = promotionPopupData.buttonEvent.stringId;
						string returnString = PritevioPlatform.GetLocalizeManager ().ReturnId (stringId);
						buttonLabel.text = returnString;

						// Button Design
						SetButtonState (0, buttonObject, promotionPopupData.buttonEvent.ParseColorStr (), promotionPopupData.buttonEvent.buttonSizeWidth, promotionPopupData.buttonEvent.buttonPosX);
				} else if (promotionPopupData.buttonEvent.actionType == "type_event") {
						// MultiLanguage
						string stringId = promotionPopupData.buttonEvent.stringId;
						string returnString = PritevioPlatform.GetLocalizeManager ().ReturnId (stringId);
						buttonLabel.text = returnString;

						// Button Design
						mainEvent = promotionPopupData.buttonEvent.action;
						mainEventDetailTab = promotionPopupData.buttonEvent.actionDetail;
						SetButtonState (0, buttonObject, promotionPopupData.buttonEvent.ParseColorStr (), promotionPopupData.buttonEvent.buttonSizeWidth, promotionPopupData.buttonEvent.buttonPosX);
				} else {
						// Any other action type returns before the button is activated, so the
						// button keeps whatever state it had.
						return;
				}

				if (!buttonObject.activeSelf) {
						buttonObject.SetActive (true);
				}
				// Rebuilds the collider after the width change so the tap area matches the new
				// sprite size.
				buttonObject.GetComponent<UISprite> ().ResizeCollider ();
		}

		void SetButtonState (int buttonNum, GameObject gob, Color color, int buttonSize, float buttonPositionX)
		{
				if (gob.GetComponent<UISprite> () != null) {
						gob.GetComponent<UISprite> ().color = color;
				}
				// Example: x 120 with a default of (0, -200, 0) places the button at (120, -200,
				// 0).
				Vector3 pos = new Vector3 (buttonPositionX, buttonDefaultPos [buttonNum].y, buttonDefaultPos [buttonNum].z);
				gob.transform.localPosition = pos;
				if (gob.GetComponent<UISprite> () != null) {
						gob.GetComponent<UISprite> ().width = buttonSize;
				}
		}

		void CheckBoxSet (bool _isCheckBox)
		{
				if (_isCheckBox) {
						// checkBox visibility always follows the flag; the tick is reset to hidden
						// only when the box is shown.
						checkBox.SetActive (_isCheckBox);
						check.SetActive (false);
				} else {
						checkBox.SetActive (_isCheckBox);
				}
		}

		public void OnClickDownloadButton ()
		{
				ObbevoSoundPlayer.PlaySoundEff ("01_Button_touch_01");

				// Example: "purchase_item01" has the prefix "purchase" and goes to
				// PurchaseProcess; a "store" prefix goes to GoToStore, and any other prefix goes
				// to GoToPage.
				if (mainEvent.Remove (mainEvent.IndexOf ("_")).Equals ("purchase")) {
						oneButtonCallBackResult = PurchaseProcess;
				} else if (mainEvent.Remove (mainEvent.IndexOf ("_")).Equals ("store")) {
						oneButtonCallBackResult = GoToStore;
				} else {
						oneButtonCallBackResult = GoToPage;
				}
				// The handler runs immediately with the stored action and detail, and the click
				// event is logged after it.
				oneButtonCallBackResult (mainEvent, mainEventDetailTab);

				SendEventLog ();
		}

		public void GoToStore (string mainEvent, string mainEventDetailTab)
		{
				// Logs the store tap for the four known app ids; any other id sends no event.
				switch (moreAppsData.moreapps_id) {
				case "1000000001":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.popup_obbevo_store, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000003":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.popup_lwd1_store, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000004":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.popup_lwd2_store, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000005":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.popup_lwd3_store, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;
				}

				// 키즈락 입니다.
				IRalnerelCallbackEvent callback = (IRalnerelCallbackEvent)PritevioPlatform.GetPopupManager ().PickIndexKeyPopup ("Popup0_KidsLock");
				RalnerelCallbackAdapter adapter = new RalnerelCallbackAdapter (new RalnerelCallbackAdapter.Callback (KidLockButtonClickEventLog));
				adapter.SetupSystem (callback);
				// Only a successful unlock continues to the store; on failure the promotion popup
				// stays open.
				new CommandOpenKidsLock ((bool success) => {
						if (success)
								CallBackOpenStore (success);
				}).Execute ();

				// Sent as soon as the lock opens, before the user has answered it.
				GASendLog.SendScreen ("unlock_event_promo", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
		}

		void KidLockButtonClickEventLog ()
		{
				switch (moreAppsData.moreapps_id) {
				case "1000000001":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_obbevo_start, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000003":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_lwd1_start, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000004":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_lwd2_start, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000005":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_lwd3_start, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;
				}
		}

		/// <summary>
		/// Closes both the popup and the notice before leaving for the store, then logs that the
		/// unlock completed.
		/// </summary>
		void CallBackOpenStore (bool _IsSuccess)
		{
				Close ();
				PromotionController.instance.popupPromotionNotice.OnClickCloseButton ();

				switch (moreAppsData.moreapps_id) {
				case "1000000001":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_obbevo_complete, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000003":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_lwd1_complete, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000004":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_lwd2_complete, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;

				case "1000000005":
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.unlock_lwd3_complete, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
						break;
				}

				// The tracking source always comes from the more-apps entry for "1000000001",
				// whatever app this popup promotes.
				Ralnerel.RalnerelApplicationContext.GetConext ().native.api.OpenAppStore (moreAppsData.GetStoreUrlWithTrackingSource (MoreAppsDataController.GetMoreAppsData ("1000000001").moreapps_campaign_utm_source));
		}

		public void GoToPage (string mainEvent, string mainEventDetailTab)
		{
				// Closing first means OnEndPromotion fires before the page changes.
				Close ();
				PritevioPlatform.GetPageSelector ().GotoPage (mainEvent, mainEventDetailTab);
		}

		public void PurchaseProcess (string mainEvent, string mainEventDetailTab)
		{
				// Everything after the first underscore becomes the product id, so
				// "purchase_item01" gives "item01".
				productId = mainEvent.Substring (mainEvent.IndexOf ("_") + 1);

				// Only a product that the buy controller accepts as a "CASH" payment continues;
				// otherwise the popup just closes.
				if (PritevioPlatform.BuyManager.BuyProductController.IsCorrectPaymentProduct (productId, "CASH")) {
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.select, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, productId, false);

						// Guests see an alert offering to buy as a guest or to sign up; members go
						// straight to the kids lock.
						if (PritevioPlatform.GetAccountManager ().IsGuestIdMember ()) {
								ObbevoSoundPlayer.PlaySoundEff ("05_Notice_alert");
								AlertPopup alertPopup = AlertPopupController.GetAlertPopup ();
								alertPopup.Show (PritevioPlatform.GetLocalizeManager ().ReturnId ("Pop_guestwarn_msg"), PritevioPlatform.GetLocalizeManager ().ReturnId ("Btn_guest_buy"),
										PritevioPlatform.GetLocalizeManager ().ReturnId ("Btn_guest_join"), () => {
												GuestPurchase ();
										}, () => {
												MemberJoin ();
										});
						} else {
								KidsLockOpen ();
						}

				} else {						
						Close ();
				}
		}

		void MemberJoin ()
		{
				GASendLog.SendEvent (GATYPE.EVENT.LABEL.signup_signup, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, productId, false);
				// Opens sign-up while leaving the promotion popup open behind it.
				PritevioPlatform.GetQuickPopupManager ().MemberJoinShowPopup ();
		}

		void GuestPurchase ()
		{
				GASendLog.SendEvent (GATYPE.EVENT.LABEL.signup_purchase, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, productId, false);
				// A guest purchase takes the same kids-lock path as a member purchase, after its
				// own log event.
				KidsLockOpen ();
		}

		void KidsLockOpen ()
		{
				GASendLog.SendEvent (GATYPE.EVENT.LABEL.pay_cash, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, productId, false);
				// A successful unlock closes the popup and then starts billing; a failed unlock
				// leaves the popup open.
				new CommandOpenKidsLock ((bool success) => {
						if (success) {
								Close ();
								KidsLockSuccess ();
						}
				}).Execute ();
		}

		void KidsLockSuccess ()
		{
				// The global progress indicator is shown before the store call; in this class it
				// is removed only when billing fails.
				ProgressIndicatorController.Instance.ShowProgressIndicator ();				
				GoogleBilling.Purchase (productId, OnFinishStoreBilling);
		}

		void OnFinishStoreBilling (bool callbackResult, string receipt)
		{
				// On success, the purchase is logged to both analytics services and permissions
				// are requested.
				if (callbackResult) {
						FBLog.AppEvent ("Purchased", 0f, "ContentID", productId);
						GASendLog.SendEvent (GATYPE.EVENT.LABEL.pay_cash_complete, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, productId, false);
						PritevioPlatform.PermissionManager.PermissionController.RequestPermission (OnFinishPermission);
				} else {
						ProgressIndicatorController.Instance.DestroyProgressIndicator ();
				}

				// The subscription status is updated whether billing succeeded or failed.
				PritevioPlatform.BuyManager.BuyHistoryController.UpdateSubscriptionStatus ();
		}

		void OnFinishPermission (ApiResultData resultData)
		{
				// A failed permission result ends the chain here, without a history request or
				// toast.
				if (resultData.Success ()) {
						PDebug.Log ("퍼미션 데이터 잘 받아옴, 구매 내역 요청");				
						PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory (OnFinishBillingProcess);
				}
		}

		void OnFinishBillingProcess (ApiResultData resultData)
		{				
				// Runs before the result check, so listeners are told about completion even if the
				// history request failed.
				if (onFinishBilling != null)
						onFinishBilling ();

				if (resultData.Success ()) {
						PDebug.Log ("*********** [PopupPromotion] 구매 내역 데이터 잘 받아옴, 구매 성공적으로 종료***********");
						PritevioPlatform.GetTableData ().GetContentsDataController ().RefreshData ();

						string noticeMessage = PritevioPlatform.GetLocalizeManager ().ReturnId ("Toast_purchase_finish");
						ShopProductData productPackage = PritevioPlatform.GetTableData ().GetShopDataController ().GetShopProductData (productId);
						// Replaces the "[p0]" placeholder in the localized message with the
						// product's full title from the shop table.
						noticeMessage = noticeMessage.Replace ("[p0]", productPackage.fullTitle);
						new CommandOpenToastPopup (noticeMessage).Execute ();
						new CommandOpenToastPopup (noticeMessage).Execute ();
						// The broadcasts let shop and point displays refresh after the purchase.
						Messenger.Broadcast ("OnChangeShopValue");
						Messenger.Broadcast ("OnChangePointValue");
				}
		}

		void SendEventLog ()
		{
				// Only the two known promotion ids log a button event; popups opened by app id log
				// nothing here.
				if (!string.IsNullOrEmpty (promotionPopupData.promotionId)) {
						switch (promotionPopupData.promotionId) {
						case "1month_sale_promotion":
								GASendLog.CreateBuilder ().SetEventLabel (GATYPE.EVENT.LABEL.sale_buy).SetBaseScreen (GASendLog.GetBaseScreen ()).SendEventLog ();
								break;
						case "leadplay_promotion":
								GASendLog.CreateBuilder ().SetEventLabel (GATYPE.EVENT.LABEL.gotoplay_play).SetBaseScreen (GASendLog.GetBaseScreen ()).SendEventLog ();
								break;
						}
				}
		}

		void CloseEventLog ()
		{
				// Mirrors SendEventLog for close events, using the same two promotion ids.
				if (!string.IsNullOrEmpty (promotionPopupData.promotionId)) {
						switch (promotionPopupData.promotionId) {
						case "1month_sale_promotion":
								GASendLog.CreateBuilder ().SetEventLabel (GATYPE.EVENT.LABEL.sale_close).SetBaseScreen (GASendLog.GetBaseScreen ()).SendEventLog ();
								break;
						case "leadplay_promotion":
								GASendLog.CreateBuilder ().SetEventLabel (GATYPE.EVENT.LABEL.gotoplay_close).SetBaseScreen (GASendLog.GetBaseScreen ()).SendEventLog ();
								break;
						}
				}
		}


		public void OnClickCheckbox ()
		{
				ObbevoSoundPlayer.PlaySoundEff ("01_Button_touch_01");

				check.SetActive (true);						
				// The opt-out is saved before Close so that PromotionController's visibility check
				// sees it on a later startup.
				checkPopupVisibleInPeriod.SavePropertyForCheckVisible (this.GetType ().ToString ());
				Close ();
		}


		//** 팝업 배너 이미지 다운로드
		void CheckImagePool ()
		{
				// Without an image id, no banner is shown and no download starts.
				if (string.IsNullOrEmpty (promotionPopupData.imgId)) {
						return;
				}

				appTexture.mainTexture = Ralnerel.Util.ImageObjectPool.Get (promotionPopupData.imgId);
				// On a pool miss, a progress indicator is spawned and the download starts.
				if (appTexture.mainTexture == null) {
						// The clone is centered under its root with unit scale so it sits inside
						// the popup.
						GameObject go = Instantiate (progressIndicator) as GameObject;
						go.transform.parent = progressIndicatorRootParent.transform;
						go.transform.localScale = Vector3.one;
						go.transform.localPosition = Vector3.zero;
						webviewProgress = go.GetComponent<WebviewProgress> ();
						StartCoroutine ("WebImageLoad");
				}

		}

		/// <summary>
		/// Downloads url; on success it shows the texture, removes the indicator and stores the
		/// texture in the pool under imgId so the next Open hits the cache.
		/// </summary>
		IEnumerator WebImageLoad ()
		{				

				mTex = null;
				WWW www = new WWW (url);
				yield return www;

				if (string.IsNullOrEmpty (www.error) == true) {										
						mTex = www.texture;
				}

				if (mTex != null) {
						appTexture.mainTexture = mTex;
						if (www.error == null) {
								if (webviewProgress != null) {
										Destroy (webviewProgress.gameObject);
								}
								Ralnerel.Util.ImageObjectPool.Add (imgId, appTexture.mainTexture as Texture2D);
						}
				}

				// A failed download closes the popup, which also fires OnEndPromotion.
				if (string.IsNullOrEmpty (www.error) == false) {
						Debug.Log ("Not Found ServerImage");
						Close ();
				}

				// avoid memory leaks!
				www.Dispose ();
		}
}
