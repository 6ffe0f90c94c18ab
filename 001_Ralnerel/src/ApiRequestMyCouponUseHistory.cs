/*
 * Holds a call for the account's coupon use history. The constructor sets the endpoint and
 * callback, AddParameter adds account id and access token, and Parsing only runs the base logic.
 */
using UnityEngine;

public class ApiRequestMyCouponUseHistory : BaseApiRequest
{

    public ApiRequestMyCouponUseHistory(BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.coupon.myCouponUseHistory");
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
    }
}
