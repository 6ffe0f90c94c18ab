/*
 * Completes a store purchase by sending the product ID and receipt to the platform's buy request
 * with payment method CASH, then reports success or failure to the base proxy through
 * OnRequestComplete.
 */
using UnityEngine;


public class PlatformPurchaseRequestProxy : ProductProvideRequestProxy
{
    override public void Request(string productId, string receipt)
    {
        InAppProductData productData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(productId);
        PritevioPlatform.BuyManager.BuyProductController.BuyProduct(productId, "CASH", receipt, CallBackBuyItem);
    }

    void CallBackBuyItem(ApiResultData resultData)
    {
        if (resultData.Success() == true)
        {
            OnRequestComplete(true);
        }
        else
        {
            OnRequestComplete(false);
        }
    }
}
