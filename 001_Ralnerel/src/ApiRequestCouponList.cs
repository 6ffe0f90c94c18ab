/*
 * Holds a coupon list call. The constructor sets the endpoint and callback, AddParameter adds the
 * stored account id and access token, and Parsing leaves all reading to the base class.
 */
using UnityEngine;

public class ApiRequestCouponList : BaseApiRequest
{

    public ApiRequestCouponList(BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.coupon.list");
        this.OnCallBackEvent += callback;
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
    }
}
