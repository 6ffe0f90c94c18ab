/*
 * Shows the shop modal. Each time it opens, it uses the buyer's super-user status and the current
 * shop event to pick the default or event skin and the banner. It builds one product cell per shop
 * table row on the first opening only, then chooses between showing the product list and the
 * bottom message. Cells call OnFinishBilling when a purchase flow ends, so the layout can switch
 * for a new super user. A banner image that is not cached is downloaded in a coroutine behind a
 * progress object, and ClosePopup stops the coroutine, disposes the request and removes the
 * progress object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ralnerel.Billing;
using Ralnerel.Util;

public class PageModalShop1 : PageModalComponent {
	public UITexture bannerTexture;
	public GameObject cellRoot;
	public GameObject bottomMsg;

	public UIGrid grid;
	public GameObject progressPrefab;

	/// <summary>
	/// Loading indicator created by SetBannerTexture while the banner downloads; WebImageLoad
	/// destroys it when the download ends, or ClosePopup does if the popup closes first.
	/// </summary>
	private GameObject progressObj;

	/// <summary>
	/// Built once by InitCells; ShowPopup treats a non-null array as proof that the cells already
	/// exist.
	/// </summary>
	private PageModalShopProductCell[] cellArray;
	private EventData currentEventData;
	/// <summary>
	/// Set only in CheckEventCondition for non-super users; it picks the cell prefabs in MakeCellUI
	/// and is passed to each cell as its promotion flag.
	/// </summary>
	private bool isEventPeriod = false;
	/// <summary>
	/// Created at most once by MakeShopSkinOnce and parented to this modal; UpdateView replaces a
	/// non-default skin with the default one.
	/// </summary>
	private ShopSkin shopSkin;
	public GameObject couponButton;
	private Texture2D mTexture;
	/// <summary>
	/// The banner request in flight, kept so ClosePopup can dispose it when the download coroutine
	/// is stopped early.
	/// </summary>
	private WWW mWww;

    public override void ShowPopup()
	{
		base.ShowPopup();
		// Must run before InitCells, because it sets isEventPeriod, which decides the cell
		// prefabs, and it also builds the skin and banner.
		CheckEventCondition();
		ActiveCouponButton();

		// Cells are built on the first opening only; later openings keep the existing cells and do
		// not rebuild them for a changed event period.
		if (cellArray == null)
		{
			InitCells();
			UpdateView();
		}
		else
		{
			ShopEventController.Instance.ResetBannerData();
		}

		GASendLog.SendScreen("shop_pass", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
		ObbevoSoundPlayer.PlaySoundEff("30_modal_open");
    }

	public override void ClosePopup() {
		base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff("31_Modal_close");

		// Stopping the coroutines ends WebImageLoad before it disposes its own request, so the
		// request is disposed here and the field is cleared.
		StopAllCoroutines();
		if (mWww != null)
		{
			mWww.Dispose();
			mWww = null;
		}
		// The progress object can still exist if the download was cut off by this close.
		if (progressObj != null)
		{
			Destroy(progressObj);
		}
    }

	public void InitCells() {
		// Makes one cell per shop table row, in table order; the index becomes the cell name
		// suffix, so row 2 gives ProductCell2.
		ShopProductData[] shopDataArray = PritevioPlatform.GetTableData().GetShopDataController().GetShopProductDataList();
		cellArray = new PageModalShopProductCell[shopDataArray.Length];
		for (int i = 0; i < shopDataArray.Length; i++) {
			cellArray[i] = MakeCellUI(i, shopDataArray[i]);
			// A cell whose product has no in-app record hides itself in UpdateUI.
			cellArray[i].SetData(isEventPeriod, shopDataArray[i]);
			cellArray[i].onFinishBilling = OnFinishBilling;
			cellArray[i].UpdateUI();
		}
		// The grid is repositioned after a 0.01 second wait instead of at once, so the layout runs
		// after the new cells are parented and set up.
		StartCoroutine(RepositionCoroutine());
    }

	private IEnumerator RepositionCoroutine() {
		yield return new WaitForSeconds(0.01f);
		grid.Reposition();
	}

	private void OnFinishBilling() {
		UpdateView();
	}

	/// <summary>
	/// Super users see the bottom message with no banner and no cells; other users see the cells.
	/// This runs on the first opening and after each purchase flow, so a purchase that makes the
	/// user a super user switches the layout at once.
	/// </summary>
	private void UpdateView() {
		if (PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser())
		{
			// An event skin is swapped for the default one; the field is cleared first because
			// MakeShopSkinOnce returns any existing skin unchanged.
			if (shopSkin != null && !shopSkin.IsDefaultSkin())
			{
				Destroy(shopSkin.gameObject);
				shopSkin = null;

				MakeShopSkinOnce(true);
			}

			// 배너 지우기
			bannerTexture.mainTexture = null;
			bottomMsg.SetActive(true);
			cellRoot.SetActive(false);
		}
		else
		{
			bottomMsg.SetActive(false);
			cellRoot.SetActive(true);
		}
	}

	private void ActiveCouponButton() {
		couponButton.SetActive(OBBEVOServiceClient.GetIsCouponEnable());
	}

	public void OpenCouponPage() {
		// Without network access, only the error alert is shown and no request is sent.
		if(Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess()) {
			ApiRequestMyCouponList apiRequestMyCouponList = new ApiRequestMyCouponList(this.ApiRequestMyCouponListCallBack);
			PritevioPlatform.PostRequest(apiRequestMyCouponList);
		}
		else {
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}

	private void ApiRequestMyCouponListCallBack(ApiResultData aRd) {
		if(aRd.Success()) {
			// The shop closes before the coupon page is shown; on failure it stays open behind the
			// network error alert.
			ClosePopup();
			PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().Show("Popup_Page_Coupon", false).RefreshView();
		}
		else {
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}

	/// <summary>
	/// Returns the existing skin if there is one. Otherwise it loads the server-configured skin
	/// prefab under Prefabs/Skin, but only when the skin info is active and a non-default skin is
	/// requested. It falls back to ShopSkin_default when either condition fails or the prefab does
	/// not load. The flag stored on the skin records which prefab was actually used, not which one
	/// was requested.
	/// </summary>
	private ShopSkin MakeShopSkinOnce(bool isDefaultSkin) {
		if (shopSkin != null)
		{
			return shopSkin;
		}

		bool isDefault = true;
		GameObject skinObj = null;
		if (OBBEVOServiceClient.GetShopSkinInfo().GetActivity() && !isDefaultSkin)
		{
			string skinPath = "Prefabs/Skin/" + OBBEVOServiceClient.GetShopSkinInfo ().id;
			Object prefab =  Resources.Load(skinPath);
			if (prefab != null)
			{
				skinObj = Instantiate(prefab) as GameObject;
				isDefault = false;
			}
		}

		if (skinObj == null)
		{
			skinObj = Instantiate(Resources.Load("Prefabs/Skin/ShopSkin_default")) as GameObject;
		}

		// Parented under this modal with unit scale and zero local offset, so it sits at the
		// modal's origin.
		skinObj.transform.parent = this.transform;
		skinObj.transform.localScale = Vector3.one;
		skinObj.transform.localPosition = Vector3.zero;
		skinObj.SetActive(true);

		shopSkin = skinObj.GetComponent<ShopSkin>();
		shopSkin.SetSkinType(isDefault);

		return shopSkin;
	}

	/// <summary>
	/// Super users get the default skin and no event data. Other users get the event skin and the
	/// event's banner data only while a shop event exists.
	/// </summary>
	private void CheckEventCondition()
	{
		// 기본 스킨 표시 여부 결정
		bool isSuperUser = PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser();
		bool isDefaultSkin = false;

		// Cleared every time, so a banner from an earlier opening is not reused when no event is
		// active now.
		currentEventData = null;
		if (isSuperUser)
		{
			isDefaultSkin = true;
		}
		else
		{
			isEventPeriod = ShopEventController.Instance.IsExistShopEvent();
			if (!isEventPeriod)
			{
				isDefaultSkin = true;
			}
			else
			{
				currentEventData = ShopEventController.Instance.GetBannerData();
				isDefaultSkin = false;
			}
		}

		MakeShopSkinOnce(isDefaultSkin);
		SetBannerTexture();
	}

	/// <summary>
	/// Uses the pooled texture for the banner image name when one is cached; otherwise it shows the
	/// progress object and downloads the image. With no event data, the banner is cleared.
	/// </summary>
	private void SetBannerTexture()
	{
		if (bannerTexture == null || currentEventData == null)
		{
			if (bannerTexture != null)
			{
				bannerTexture.mainTexture = null;
			}
			return;
		}

		bannerTexture.mainTexture = Ralnerel.Util.ImageObjectPool.Get(currentEventData.shopBannerImgName);
		if (bannerTexture.mainTexture == null)
		{
			progressObj = Instantiate(progressPrefab) as GameObject;
			progressObj.transform.parent = this.transform;
			progressObj.transform.localScale = Vector3.one;
			progressObj.transform.localPosition = Vector3.zero;
			StartCoroutine(WebImageLoad(currentEventData));
		}
	}

	/// <summary>
	/// Picks the prefab from the event flag, the highlight flag and the sale text. During an event,
	/// highlighted rows get the big promotion cell and other rows the normal one. Outside an event,
	/// highlighted rows get the big basic cell, sale text that is empty, "0" or "0%" gets the plain
	/// basic cell, and any other text, e.g. "20%", gets the small basic cell.
	/// </summary>
	private PageModalShopProductCell MakeCellUI(int index, ShopProductData _shopData) {
		ShopCellType type = ShopCellType.NONE;
		string path;
		if(isEventPeriod) {
			if(_shopData.isHightLight) {
				type = ShopCellType.PROMOTION_HIGHTLIGHT;
				path = "Shop_Cell_PromotionBig";
			}
			else {
				type = ShopCellType.PROMOTION_DEFAULT;
				path = "Shop_Cell_Promotion";
			}
		}
		else {
			if(_shopData.isHightLight) {
				type = ShopCellType.BASIC_BIG;
				path = "Shop_Cell_BasicBig";
			}
			else {
				if(string.IsNullOrEmpty(_shopData.saleText)||_shopData.saleText.Equals("0")||_shopData.saleText.Equals("0%")) {
					type = ShopCellType.BASIC_DEFAULT;
					path = "Shop_Cell_Basic";
				} else {
					type = ShopCellType.BASIC_SMALL;
					path = "Shop_Cell_BasicSmall";
				}
			}
		}

		string resourcePath = "Prefabs/" + path;
		GameObject objPrefab = Resources.Load(resourcePath) as GameObject;
		GameObject cellObj = Instantiate(objPrefab) as GameObject;

		// Parented under the grid at zero offset; RepositionCoroutine sets the final position
		// later.
		cellObj.transform.parent = grid.transform;
		cellObj.transform.name = "ProductCell" + index;
		cellObj.transform.localPosition = Vector3.zero;
		cellObj.transform.localScale = Vector3.one;

		PageModalShopProductCell component = cellObj.GetComponent<PageModalShopProductCell>();
		component.SetCellType(type);

		return cellObj.GetComponent<PageModalShopProductCell>();
	}

	/// <summary>
	/// Polls the request once per frame until it is done. On success it applies the texture and
	/// adds it to the pool under the banner image name, so the next SetBannerTexture finds it
	/// without a download. On error it only logs. In both cases the progress object is destroyed
	/// and the request disposed.
	/// </summary>
	private IEnumerator WebImageLoad(EventData data)
	{
		mTexture = null;
		WWW www = new WWW(data.shopBannerImgUrl);
		mWww = www;

		do {
			yield return null;    
		} while (www.isDone == false);
		
		if (string.IsNullOrEmpty(www.error))
		{
			mTexture = www.texture;
		}

		if (mTexture != null)
		{
			bannerTexture.mainTexture = mTexture;

			if (www.error == null)
			{
				if (progressObj != null)
				{
					Destroy(progressObj);
				}
				ImageObjectPool.Add(data.shopBannerImgName, bannerTexture.mainTexture as Texture2D);
			}
		}

		if (string.IsNullOrEmpty(www.error) == false)
		{
			PDebug.Log("Not Found ServerImage");
		}

		if (progressObj != null)
		{
			Destroy(progressObj);
		}

		www.Dispose();
		// The field is cleared only if it still refers to this request, so a newer request stored
		// by a later SetBannerTexture is kept.
		if (mWww == www)
		{
			mWww = null;
		}
	}

	/// <summary>
	/// Does nothing without event data. A promotion popup registered for the event's popup id comes
	/// first; failing that, the event link opens a page with "0" as the parameter when no link
	/// parameter is set; with neither, the click is ignored.
	/// </summary>
	public void OnClickBanner()
	{
		if (currentEventData == null)
		{
			return;
		}

		if (PritevioPlatform.GetTableData().GetPromotionDataController().
		    GetPromotionPopupDataByPromotionId(currentEventData.popupId) != null)
		{
			PromotionController.instance.popupPromotion.Setup(currentEventData.popupId, false);
			PromotionController.instance.popupPromotion.Open();
		}
		else if (!string.IsNullOrEmpty(currentEventData.link))
		{
			if (string.IsNullOrEmpty(currentEventData.linkParam))
			{
				PritevioPlatform.GetPageSelector().GotoPage(currentEventData.link, "0");
			}
			else
			{
				PritevioPlatform.GetPageSelector().GotoPage(currentEventData.link, currentEventData.linkParam);
			}
		}
	}

	public void OnClickInfo()
	{
		string msg = PritevioPlatform.GetLocalizeManager().ReturnId("alert_shopwarn_msg");
		// Fills the [p0] placeholder of the localized warning with the title of a fixed more-apps
		// entry.
		msg = msg.Replace("[p0]", MoreAppsDataController.GetMoreAppsData("1000000001").moreapps_title);

		AlertPopupController.GetAlertPopup().Show(msg);
	}
}
