/*
 * Registers a coupon code to the current account. When the reply's res is 0, it copies the reply's
 * success flag and message into a CouponRegisterResultData.
 */
using UnityEngine;

public class ApiRequestCouponRegister : BaseApiRequest
{
    private string couponCode;

    public ApiRequestCouponRegister(string couponCode, BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.coupon.myCouponRegi");
        this.OnCallBackEvent += callback;
        this.couponCode = couponCode;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
        AddFieldData("coupon_code", couponCode);
    }

    public override void Parsing()
    {
        CouponRegisterResultData couponRegisterResult = new CouponRegisterResultData();
        this.resultData = couponRegisterResult;        
        base.Parsing();

        PDebug.TalrerenLog(nodeJ.ToString());

        // No network failure check comes first; res is always read from the JSON and overwrites
        // what base.Parsing set.
        string _res = nodeJ["res"].Value;
        resultData.res = _res;

        // Other values leave successRegi and msg unset.
        if (resultData.res != "0")
            return;

        couponRegisterResult.successRegi = nodeJ["success"];
        couponRegisterResult.msg = nodeJ["MSG"];
    }
}
