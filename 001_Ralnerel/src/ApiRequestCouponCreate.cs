/*
 * Holds a coupon creation call. The constructor sets the endpoint and callback, AddParameter adds
 * the account id and access token, and Parsing does only what the base class does.
 */
using UnityEngine;

public class ApiRequestCouponCreate : BaseApiRequest
{

    public ApiRequestCouponCreate(BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.coupon.create");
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
