/*
 * Drives one product row of the shop modal. The shop sets the row's type and data, then calls
 * UpdateUI, which hides the row when the product has no in-app record and otherwise shows either
 * the sale layout or the plain price. A click runs the purchase chain: guests choose between
 * buying as a guest or joining; then the payment type is checked, a lock command must succeed, the
 * store purchase runs, and on success permissions and then buy history are requested.
 * onFinishBilling fires once the buy-history response arrives, whatever its result.
 */
using UnityEngine;
using Ralnerel.Billing;
using Ralnerel.Util;

public class PageModalShopProductCell : MonoBehaviour {

	public UISprite bgSprite;
	public UILabel title;
	public UILabel price;
	public UILabel salePrice;
	public UILabel point;

	public delegate void OnFinishBilling();
	public OnFinishBilling onFinishBilling = null;

	private ShopProductData shopData;
	/// <summary>
	/// Looked up from the product table by product id in SetData; null makes UpdateUI hide the row.
	/// </summary>
	private InAppProductData inAppData;

	public GameObject saleIcon;
	public UILabel SaleRate;
	public GameObject pointObj;

	private ShopCellType cellType;
	/// <summary>
	/// True during a shop event period; it lets the promotion sale take the place of the normal
	/// sale state.
	/// </summary>
	private bool isPromotion;

	public void SetCellType(ShopCellType type) {
		cellType = type;
	}

	public PageModalShopProductCell SetData(bool isPromotion, ShopProductData data) {
		this.isPromotion = isPromotion;
		shopData = data;

		inAppData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(data.productId);
		return this;
	}

	public void UpdateUI() {
		if (inAppData == null) {
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		pointObj.SetActive(false);

		title.text = shopData.fullTitle;

		// The sale layout applies to a regular sale, or to a promotion sale during an event; for
		// example, isSale false with isPromoSale true uses the sale layout only when isPromotion
		// is true. The original price stays visible and salePrice shows the discounted price.
		if(shopData.isSale || (isPromotion && shopData.isPromoSale)) {
			price.gameObject.SetActive (true);
			price.text = shopData.priceText;
			salePrice.text = shopData.salePriceText;

			// saleIcon is optional per prefab, and SaleRate is written only when the icon exists;
			// it takes the promotion text when the promotion sale applies, otherwise the normal
			// sale text.
			if (saleIcon != null) {
				saleIcon.SetActive(true);
				
				if(isPromotion && shopData.isPromoSale) {
					SaleRate.text = shopData.promoSaleText;
				}
				else {
					SaleRate.text = shopData.saleText;
				}
			}
		}
		else {
			// Without a sale, the original price label is hidden and salePrice shows the regular
			// price.
			price.gameObject.SetActive (false);
			salePrice.text = shopData.priceText;

			if (saleIcon != null) {
				saleIcon.SetActive(false);
			}
		}
	}

	public void OnClickProduct() {
		PDebug.Log("OnClickProduct : " + shopData.productId);
		GASendLog.SendEvent(GATYPE.EVENT.LABEL.select, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, shopData.productId, false);

		// Guests get a two-button alert: buying as a guest continues to BuyStoreBilling, while
		// joining opens the member-join popup instead.
		if( PritevioPlatform.GetAccountManager().IsGuestIdMember() )
		{
			ObbevoSoundPlayer.PlaySoundEff("05_Notice_alert");

			AlertPopup aOpupTwoBut = AlertPopupController.GetAlertPopup();
			aOpupTwoBut.Show( PritevioPlatform.GetLocalizeManager().ReturnId("Pop_guestwarn_msg") , PritevioPlatform.GetLocalizeManager().ReturnId("Btn_guest_buy") , PritevioPlatform.GetLocalizeManager().ReturnId("Btn_guest_join") ,
			                 delegate (){ GuestPurchase(); } , delegate () { MemberJoin(); } );
		}
		else
		{
			ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
			BuyStoreBilling();
		}
	}

	void MemberJoin()
	{
		GASendLog.SendEvent(GATYPE.EVENT.LABEL.signup_signup, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, shopData.productId, false);
		PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
	}

	void GuestPurchase()
	{
		GASendLog.SendEvent(GATYPE.EVENT.LABEL.signup_purchase, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, shopData.productId, false);
		BuyStoreBilling();
	}

	/// <summary>
	/// Returns false in submit mode; otherwise returns true when the user's points cover the
	/// product's point cost, e.g. 500 points against a cost of 300.
	/// </summary>
	bool CheckPoint() {
		if(OBBEVOServiceClient.submitMode) {
			return false;
		}
		
		int total = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint();
		if(total >= inAppData.point) {
			return true;
		}
		
		return false;
	}
	
	void BuyStoreBilling() {
		// Returns without any message when the product is not a valid cash payment product.
		if( !PritevioPlatform.BuyManager.BuyProductController.IsCorrectPaymentProduct(shopData.productId, "CASH")) {
			return;
		}

		GASendLog.SendEvent(GATYPE.EVENT.LABEL.pay_cash, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, shopData.productId, false);

        // The store purchase starts only if the lock command reports success; the progress
        // indicator shown here is removed in OnFinishStoreBilling if the store fails.
        new CommandOpenKidsLock(delegate (bool success) {
            if (success) {
                ProgressIndicatorController.Instance.ShowProgressIndicator();
                GoogleBilling.Purchase(shopData.productId, OnFinishStoreBilling);
            }
        }).Execute();
	}

	/// <summary>
	/// The logged price follows the same rule as UpdateUI: the sale price under the sale or
	/// promotion-sale condition, otherwise the regular price. Subscription status is refreshed
	/// after every store result, success or failure.
	/// </summary>
	void OnFinishStoreBilling(bool callbackResult, string receipt) {
		if(callbackResult) {
			FBLog.AppEvent("Purchased", 0, "ContentID", shopData.productId);

			string purchasePrice;
			if (shopData.isSale == true || (isPromotion == true && shopData.isPromoSale == true)) {
				purchasePrice = shopData.salePriceText;
			}
			else {
				purchasePrice = shopData.priceText;
			}
			
			GASendLog.CreateBuilder()
				.SetEventLabel(GATYPE.EVENT.LABEL.pay_cash_complete)
				.SetProductID(shopData.productId)
				.SetValue(purchasePrice)
				.SendEventLog();
			
			PDebug.Log("구매 처리 성공적, 퍼미션 요청");
            PritevioPlatform.PermissionManager.PermissionController.RequestPermission( OnFinishPermission );
		}
		else {
			ProgressIndicatorController.Instance.DestroyProgressIndicator();
		}

		PritevioPlatform.BuyManager.BuyHistoryController.UpdateSubscriptionStatus();
	}

	/// <summary>
	/// Buy history is requested only when the permission response succeeds; on failure the chain
	/// stops here and onFinishBilling never runs.
	/// </summary>
	void OnFinishPermission(ApiResultData resultData) {
		if(resultData.Success()){
			PDebug.Log("퍼미션 데이터 잘 받아옴, 구매 내역 요청");
            PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory(OnFinishBillingProcess);
		}
	}

	/// <summary>
	/// The shop's callback runs before the result is checked, so the shop view refreshes even when
	/// the history request fails. On success, contents data is refreshed, a toast shows the product
	/// title in place of [p0], and the shop-change and point-change listeners are notified.
	/// </summary>
	void OnFinishBillingProcess(ApiResultData resultData) {
		if (onFinishBilling != null)
		{
			onFinishBilling();
		}

		if(resultData.Success()){
			PDebug.Log("*********** [PageModalShopProductCell] 구매 내역 데이터 잘 받아옴, 구매 성공적으로 종료***********");
			PritevioPlatform.GetTableData().GetContentsDataController().RefreshData();
			
			string strText = PritevioPlatform.GetLocalizeManager().ReturnId("Toast_purchase_finish");
			strText = strText.Replace("[p0]",shopData.fullTitle);
			new CommandOpenToastPopup(strText).Execute();

			Messenger.Broadcast("OnChangeShopValue");
			Messenger.Broadcast("OnChangePointValue");
		}
	}
	
	void RequsetPurchaseHistory(ApiResultData resultData) {
		if(resultData.Success()){
			PritevioPlatform.GetTableData().GetContentsDataController().RefreshData();

			string strText = PritevioPlatform.GetLocalizeManager().ReturnId("Toast_purchase_finish");
			strText = strText.Replace("[p0]",shopData.fullTitle);
			new CommandOpenToastPopup(strText).Execute();
			
			Messenger.Broadcast("OnChangeShopValue");
			Messenger.Broadcast("OnChangePointValue");
		}
	}

	public string GetProductID()
	{
		return shopData.productId;
	}
}
