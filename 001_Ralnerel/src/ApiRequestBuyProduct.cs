/*
 * Records a purchase for the current account and for the profile selected when the request is
 * built, sending product id, payment method and receipt. On success it stores the reply's account
 * id and message. A message carrying an account point value updates the point manager. A network
 * failure raises a popup.
 */
using System;
using UnityEngine;

public class ApiRequestBuyProduct : BaseApiRequest
{
    private string profileId;
    private string productId;
    private string receipt;
    private string payMethod;
    public ApiRequestBuyProduct(bool isEpisode, string productId, string  payMethod, string receipt, BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/sen/buy/buyProduct");        
        this.profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        // Episode passes are sent with a fixed prefix, so product 12 becomes pass_1day_episode_12;
        // other products go unchanged.
        if (isEpisode)
        {
            this.productId = string.Format("{0}_{1}", "pass_1day_episode", productId);
        }
        else
        {
            this.productId = productId;
        }

        this.receipt = receipt;
        this.payMethod = payMethod;
        
        this.OnCallBackEvent += callBack;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
        AddFieldData("profile_id", profileId);
        AddFieldData("product_id", productId);
        AddFieldData("pay_method", payMethod);
        AddFieldData("reciept" , receipt);
    }

    public override void Parsing()
    {
        BuyProductResultData buyProductResultData = new BuyProductResultData();
        this.resultData = buyProductResultData;
        base.Parsing();

        if (resultData.Success())
        {
            PDebug.Log(nodeJ.ToString());
            buyProductResultData.accountId = nodeJ["ACCOUNT_ID"].Value;
            buyProductResultData.msg = nodeJ["MSG"];


            //ACCOUNT_POINT:  포인트 저장
            if (buyProductResultData.msg.Contains("ACCOUNT_POINT:"))
            {
                string pointStr = buyProductResultData.msg.Replace("ACCOUNT_POINT:", string.Empty);
                PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(int.Parse(pointStr));
            }
        }
        else if(resultData.res == "serverRequestFail")
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
    }
}
