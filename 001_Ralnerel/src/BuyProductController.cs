/*
 * Sends purchase requests to the platform and checks a payment method against the product table
 * before buying. BuyProduct and BuySingleEpisode build the same request type, differing only in
 * the leading flag that marks an episode purchase, and post it with the caller's callback. The two
 * IsCorrectPayment methods look up the product and accept the method only if it appears in that
 * product's payment list, ignoring case.
 */
using UnityEngine;


public class BuyProductController : MonoBehaviour {
	
    public void BuyProduct(string productId, string payMethod, string receipt, BaseApiRequest.delegateCallBackEvent callBack)
    {
        PDebug.Log("[BuyProductController.BuyProduct] - productId : " + productId + ", payMethod : " + payMethod + ", receipt : " + receipt);
        // The first argument false marks a regular product purchase; the result reaches the caller
        // only through callBack.
        ApiRequestBuyProduct buyProductRequest = new ApiRequestBuyProduct(false, productId, payMethod, receipt, callBack);
        PritevioPlatform.PostRequest(buyProductRequest);
    }

    /// <summary>
    /// 에피소드 결제
    /// </summary>
    public void BuySingleEpisode(string episodeID, string payMethod, string receipt, BaseApiRequest.delegateCallBackEvent callBack)
    {
        PDebug.Log("[BuyProductController.BuyProduct] - episodeId : " + episodeID + ", payMethod : " + payMethod + ", receipt : " + receipt);
        // Passing true marks an episode purchase, so the episode ID takes the place BuyProduct
        // gives to a product ID.
        ApiRequestBuyProduct buyProductRequest = new ApiRequestBuyProduct(true, episodeID, payMethod, receipt, callBack);
        PritevioPlatform.PostRequest(buyProductRequest);
    }

    public bool IsCorrectPaymentProduct(string productID, string payMethod)
    {
        // An unknown product ID fails the check at once and logs the ID.
        InAppProductData productData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(productID);
        if (productData == null)
        {
            PDebug.Log("Wrong ProductId : " + productID);
            return false;
        }

        bool isPossible = false;
        // A product with no payment list accepts no method; both sides are lowercased, so "Cash"
        // matches "CASH".
        if (productData.paymentArr != null)
        {
            for (int i = 0; i < productData.paymentArr.Length; i++)
            {
                if (productData.paymentArr[i].ToLower() == payMethod.ToLower())
                {
                    isPossible = true;
                    break;
                }
            }
        }
          
        if (isPossible == true)
        {
            return true;
        }
        PDebug.Log("[ERROR!!!] 시도하려는 결제 방식이 Product.xml에 pay_payment로 설정된 부분과 다릅니다.(비정상)");
        return false;
    }
    public bool IsCorrectPaymentEpisode(string episodeID, string payMethod)
    {
        // Episode products are keyed as pass_1day_episode_ plus the episode ID, e.g. episode "12"
        // looks up "pass_1day_episode_12".
        string productID = string.Format("{0}_{1}", "pass_1day_episode", episodeID);
        InAppProductData productData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(productID);
        if (productData == null)
        {
            PDebug.Log("Wrong ProductId : " + productID);
            return false;
        }

        bool isPossible = false;
        // Same case-insensitive match as IsCorrectPaymentProduct; a null payment list rejects
        // every method.
        if (productData.paymentArr != null)
        {
            for (int i = 0; i < productData.paymentArr.Length; i++)
            {
                if (productData.paymentArr[i].ToLower() == payMethod.ToLower())
                {
                    isPossible = true;
                    break;
                }
            }
        }

        if (isPossible == true)
        {
            return true;
        }
        PDebug.Log("[ERROR!!!] 시도하려는 결제 방식이 Product.xml에 pay_payment로 설정된 부분과 다릅니다.(비정상)");
        return false;
    }


    
}
