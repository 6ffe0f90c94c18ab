/*
 * Fetches the coupons held by the current account and passes them to the coupon manager as a list
 * of CouponData. A network failure shows a popup. An unsuccessful result or a res other than 0
 * returns without touching the manager, and nothing is cached for offline use.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApiRequestMyCouponList : BaseApiRequest
{

    public ApiRequestMyCouponList(BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.coupon.myCouponList");
        this.OnCallBackEvent += callback;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
    }

    public override void Parsing()
    {
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }


        if (!resultData.Success())
            return;

        PDebug.Log(nodeJ.ToString());

        // Read again after Success, so the JSON res decides the final result.
        string _res = nodeJ["res"].Value;
        resultData.res = _res;

        if (resultData.res != "0")
            return;

        // A missing or empty myCouponList gives 0, and an empty list still goes to SetCouponData.
        int nodeCount = nodeJ["myCouponList"].Count;

        List<CouponData> couponList = new List<CouponData>();        
        
        for(int i = 0; i < nodeCount; i++)
        {
            CouponData couponData;
            couponData = new CouponData();
            couponData.couponTitle = nodeJ["myCouponList"][i]["coupon_title"].Value;
            couponData.appId = nodeJ["myCouponList"][i]["app_id"].Value;
            couponData.productId = nodeJ["myCouponList"][i]["product_id"].Value;
            couponData.skinId = nodeJ["myCouponList"][i]["skin_id"].Value;
            // special_skin_code in the reply maps to specialCode.
            couponData.specialCode = nodeJ["myCouponList"][i]["special_skin_code"].Value;            
            couponData.startDate = nodeJ["myCouponList"][i]["start_date"].Value;            
            couponData.endDate = nodeJ["myCouponList"][i]["end_date"].Value;
            couponData.regDate = nodeJ["myCouponList"][i]["reg_date"].Value;
            couponData.couponCode = nodeJ["myCouponList"][i]["coupon_code"].Value;
            // Entries keep the reply's order, since each is appended in index order.
            couponList.Add(couponData);
        }

        PritevioPlatform.GetCouponManager().SetCouponData(couponList);
    }
}
