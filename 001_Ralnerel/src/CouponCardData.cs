/*
 * Groups the fields for one coupon card: title, product, skin, dates, ticket image, and the
 * episode, step and category targets, each given both as a single ID and as a bundle array. As a
 * struct, it is copied whole on every assignment.
 */
using UnityEngine;

public struct CouponCardData
{
	public string couponTitle;
	public InAppProductData productData;
	public string skinId;
	public string skinImageType;
	public bool defaultType;
	public string specialCode;
	public string appId;
	public string[] couponTextTitle;
	public string startDate;
	public string endDate;
	public string ticketImageTitle;
	public string ticketImageType;
	public string episodeAllBoxCenterTitleString;
	public string epId;
	public string stepId;
	public string categoryId;
	public string[] epIdBundle;
	public string[] stepIdBundle;
	public string[] categoryIdBundle;
	public CouponData couponData;
	public CouponUIData couponUIData;
}
