/*
 * Plain value type holding one coupon's fields, dates included, as strings. The constructor sets
 * every field to an empty string, so none is null, unlike default(CouponData).
 */
using UnityEngine;

public struct CouponData
{
    public string couponTitle;
    public string productId;
    public string skinId;
    public string appId;
    public string startDate;
    public string endDate;
    public string regDate;
    public string specialCode;
    public string couponCode;

    public CouponData(string coupon)
    {
        couponTitle = string.Empty;
        productId = string.Empty;
        skinId = string.Empty;
        specialCode = string.Empty;
        appId = string.Empty;
        startDate = string.Empty;
        endDate = string.Empty;
        regDate = string.Empty;
        couponCode = string.Empty;
    }
}
