/*
 * Fills one card in the coupon list. Setup stores the coupon data, writes the base text labels,
 * then passes the same data to the ticket, image and special sub-views. UIRefresh later shows the
 * base and special panels and refreshes those sub-views, while the add-button variants hide the
 * base panel and show the add panel. Clicking the card opens the coupon info popup with the stored
 * data.
 */
using UnityEngine;

public class CouponCardUI : MonoBehaviour {

    public GameObject baseUIObj;
    public GameObject specialUIObj;
    public GameObject addUIObj;
    public CouponTicketUI ticketUI;
    public CouponImageUI imageUI;
    public CouponSpecialUI specialUI;



    CouponCardData couponCardData;

    /// <summary>
    /// Label slots by index: 0 app level, 1 and 2 title lines, 3 end date, 4 the New or days-left
    /// badge.
    /// </summary>
    public UILabel[] textUILabelArr;

	public void ObjectVisible(bool bVlaue)
	{
		this.gameObject.SetActive(bVlaue);
	}
	/// <summary>
	/// Unlike UIRefreshAddButton, this leaves the special panel's visibility unchanged.
	/// </summary>
	public void SetAddCouponUI(){
		baseUIObj.SetActive(false);
		addUIObj.SetActive(true);
	}
    public void Setup(CouponCardData couponCardData)
    {
        this.couponCardData = couponCardData;
        BaseCardTextSetup();
        ticketUI.Setup(this.couponCardData);
        imageUI.Setup(this.couponCardData);
        specialUI.Setup(this.couponCardData);

    }

    public void BaseCardTextSetup()
    {
        MoreAppsData appData = MoreAppsDataController.GetMoreAppsData(couponCardData.appId);
        textUILabelArr[0].text = appData.moreapps_level;

        CouponStringTableController strTableController = PritevioPlatform.GetTableData().GetCouponStringTableController();

        // Title entries are string table keys translated through ReturnId; couponTextTitle needs
        // at least two entries.
        textUILabelArr[1].text = strTableController.ReturnId(couponCardData.couponTextTitle[0]);
        textUILabelArr[2].text = strTableController.ReturnId(couponCardData.couponTextTitle[1]);
        textUILabelArr[3].text = couponCardData.endDate;
        RefreshDateText();
    }

    private void RefreshDateText()
    {
        System.DateTime regDate = new System.DateTime();
        // If the registration date does not parse, regDate keeps DateTime's default value, the age
        // comes out very large, and the New badge is not shown.
        System.DateTime.TryParse(couponCardData.couponData.regDate, out regDate);

        System.TimeSpan regSckedDiffDays = System.DateTime.Now.Subtract(regDate);
        int regTotalDays = (int)regSckedDiffDays.TotalDays;

        // Coupons registered fewer than 15 whole days ago show "New", e.g. 14.9 days truncates to
        // 14; a future date gives a negative age and falls through to the end-date check.
        if (regTotalDays < 15 && regTotalDays >= 0) { textUILabelArr[4].text = "New"; return; }

        System.DateTime endDate = new System.DateTime();
        System.DateTime.TryParse(couponCardData.endDate, out endDate);

        System.TimeSpan endSckedDiffDays = endDate.Subtract(System.DateTime.Now);
        int endTotalDays = (int)endSckedDiffDays.TotalDays;

        // Days left are shown only at 30 or fewer, e.g. 40.5 days truncates to 40 and leaves the
        // badge empty; an expired coupon gives a negative count that still goes through the C_dday
        // string.
        if (endTotalDays <= 30)
        {
            textUILabelArr[4].text = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId("C_dday", endTotalDays.ToString());
        }
        else
            textUILabelArr[4].text = string.Empty;
    }
    public void UIRefresh()
    {
        baseUIObj.SetActive(true);
        specialUIObj.SetActive(true);
        addUIObj.SetActive(false);

        ticketUI.Refresh();
        imageUI.Refresh();
        specialUI.Refresh();
    }

    public void UIRefreshAddButton()
    {
        baseUIObj.SetActive(false);
        specialUIObj.SetActive(false);
        addUIObj.SetActive(true);
    }

    public void OnClickOpenDetailCoupon()
    {
        // The popup is fetched by name and cast with as; it is given the data before it is shown
        // and refreshed.
        PopupInfoCoupon popup = PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Get("Popup_CouponInfo", false) as PopupInfoCoupon;
        popup.Setup(couponCardData);
        popup.ShowView();
        popup.RefreshView();
    }
}
