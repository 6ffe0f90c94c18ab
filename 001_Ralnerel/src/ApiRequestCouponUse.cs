/*
 * Spends a coupon code for the current account, sending its id, token and email. It copies the
 * reply's RES, CODE and MSG into a CouponUseResultData. A network failure shows a popup; any other
 * unsuccessful result returns without filling fields.
 */
using UnityEngine;

public class ApiRequestCouponUse : BaseApiRequest
{
    private string couponCode;

    public ApiRequestCouponUse(string couponCode, BaseApiRequest.delegateCallBackEvent callback)
    {
        this.SetUrl("https://api.learnapp.example/slp.coupon.use");
        this.OnCallBackEvent += callback;
        this.couponCode = couponCode;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
        AddFieldData("email", PritevioPlatform.GetAccountManager().GetEmail());
        AddFieldData("coupon_code", couponCode);
    }

    public override void Parsing()
    {
        CouponUseResultData couponUseResult = new CouponUseResultData();
        this.resultData = couponUseResult;
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
        if (!resultData.Success())
            return;

        PDebug.TalrerenLog(nodeJ.ToString());

        // Both Success and this res must pass before the upper-case RES, CODE and MSG keys are
        // read; those are separate from the lower-case res.
        string _res = nodeJ["res"].Value;
        resultData.res = _res;

        if (resultData.res != "0")
            return;

        couponUseResult.successUseRES = nodeJ["RES"];
        couponUseResult.successUseCODE = nodeJ["CODE"];
        couponUseResult.msg = nodeJ["MSG"];
    }
}
