/*
 * Holds the player's purchase history and derives entitlement flags from it. SetBuyHistoryData
 * copies a server-supplied array into the total list and then rebuilds the current list. For the
 * rebuild, each product is looked up in the in-app product table, and only products whose period
 * type is "all" are kept: lifetime ones always, the others only while their registration date plus
 * period still passes the period check. The subscription flag comes from the child history
 * controller or from Google billing. Each rebuild ends by broadcasting "OnChangeShopValue" so
 * listeners can refresh. The child controllers are fetched in Awake, so the rebuild must run after
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System;




public class BuyManager : MonoBehaviour {
	
    BuyHistoryController buyHistoryController;
    BuyProductController buyProductController;

    public BuyHistoryController BuyHistoryController { get { return this.buyHistoryController; } }
    public BuyProductController BuyProductController { get { return this.buyProductController; } }

    bool isRegularSubscribers = false;
    public bool IsRegularSubscribers { get { return this.isRegularSubscribers; } }
    bool isLiftTimeUser = false;
    public bool IsLiftTimeUser { get { return this.isLiftTimeUser; } }



    public List<BuyHistoryData> totalBuyHistoryList = new List<BuyHistoryData>();
    public List<BuyHistoryData> currentBuyHistoryList = new List<BuyHistoryData>();
    
    void Awake ()
    {
        // Both controllers are looked up on child objects; SetCurrentHistoryData calls
        // buyHistoryController directly, so that child has to be present.
        this.buyHistoryController = GetComponentInChildren<BuyHistoryController>();
        this.buyProductController = GetComponentInChildren<BuyProductController>();
    }

    public void InitBuyHistoryData()
    {
        // Resets the flags and lists without broadcasting, unlike SetBuyHistoryData.
        this.isRegularSubscribers = false;
        this.isLiftTimeUser = false;

        this.totalBuyHistoryList.Clear();
        this.currentBuyHistoryList.Clear();
    }

    public void SetBuyHistoryData(BuyHistoryData[] historyArray)
    {

        // A null array leaves both lists and both flags unchanged and sends no broadcast.
        if (historyArray == null) return;
        totalBuyHistoryList.Clear();
        totalBuyHistoryList.AddRange(historyArray);
        SetCurrentHistoryData(historyArray);
    }

    void SetCurrentHistoryData(BuyHistoryData[] historyArray)
    {
        currentBuyHistoryList.Clear();
        isLiftTimeUser = false;
        for (int i = 0; i < historyArray.Length; i++)
        {
            // Entries whose product ID is not in the product table are skipped and never reach the
            // current list; entries with any period type other than "all" are dropped too.
            InAppProductData productInfo = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(historyArray[i].productID);
            if (productInfo == null) continue;
            if (productInfo.periodType == "all")
            {
                // A period of 10000 is handled as lifetime: the entry is kept and the lifetime
                // flag set with no date check.
                if (productInfo.period == 10000)
                {
                    isLiftTimeUser = true;
                    currentBuyHistoryList.Add(historyArray[i]);
                }
                else
                {
                    // Expiry is the registration date plus the period in days, e.g. a 30-day
                    // product registered on day D expires on D+30; that date goes to the period
                    // check as a string.
                    DateTime regDate = System.DateTime.Parse(historyArray[i].regDate).AddDays(productInfo.period);
                    if (OBBEVOPeriodCheck.IsCheckPeriodDate(regDate.ToString()) == true)
                    {
                        currentBuyHistoryList.Add(historyArray[i]);
                    }
                }
            }
        }

        isRegularSubscribers = false;
        // Recomputed on every rebuild; true if either source reports an active subscription.
        if (buyHistoryController.CheckSubscriptionPermission() == true || Ralnerel.Billing.GoogleBilling.IsSubscriptionStatus() == true)
        {
            isRegularSubscribers = true;
        }

        // 변경이 일어나면 다 뿌려버린다
        Messenger.Broadcast("OnChangeShopValue");

    }

    public int GetTotalHistoryListCount()
    {
        return totalBuyHistoryList.Count;
    }

    public List<BuyHistoryData> GetTotalBuyHistoryList()
    {
        return totalBuyHistoryList;
    }
    public List<BuyHistoryData> GetCurrentBuyHistoryList()
    {
        return currentBuyHistoryList;
    }
}
