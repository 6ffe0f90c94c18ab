/*
 * Answers purchase questions from the buy histories held by PritevioPlatform.BuyManager. For each
 * entry it looks up the product in the table data to read its period rules, and it sends a history
 * request whose result goes to a caller's callback. It also keeps a subscription flag in
 * EncryptedPlayerPrefs. SetSubscriptionData writes "true" or "false" under LastSubscription_Data
 * and a purchase date under LastSubscription_Data_Date, and CheckSubscriptionPermission reads that
 * flag back, so the flag reflects the last run of SetSubscriptionData.
 */
using UnityEngine;
using System;
using Ralnerel;

public class BuyHistoryController : MonoBehaviour
{
    /// <summary>
    /// Builds the history request around the caller's callback and hands it to the platform to
    /// send; the result arrives only through that callback.
    /// </summary>
    public void RequestBuyHistory(BaseApiRequest.delegateCallBackEvent callBack)
    {
        ApiRequestBuyHistory api = new ApiRequestBuyHistory(callBack);
        PritevioPlatform.PostRequest(api);
    }

    /// <summary>
    /// Counts entries in the total history whose product has periodType "all" and period 31.
    /// Entries whose product is missing from the table are skipped, and an empty history gives 0.
    /// </summary>
    public int GetBuyCountMonthProduct()
    {
        var historyList = PritevioPlatform.BuyManager.GetTotalBuyHistoryList();
        int buyCount = 0;
        for (int i = 0; i < historyList.Count; i++)
        {
            var inAppProduct = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(historyList[i].productID);

            if(inAppProduct != null)
            {
                if(inAppProduct.periodType == "all" && inAppProduct.period == 31)
                {
					buyCount++;
				}
			}
		}
		return buyCount;
	}

    public bool IsSuperUser()
    {
        // True when either the regular-subscriber flag or the lifetime flag is set on the buy
        // manager.
        if(PritevioPlatform.BuyManager.IsRegularSubscribers || PritevioPlatform.BuyManager.IsLiftTimeUser)
        {
            return true;
        }
        return false;
    }

    public bool IsHaveProduct(string productId)
    {
        // Looks only at the current history list, not the total one, and returns on the first
        // entry with a matching product ID.
        var list = PritevioPlatform.BuyManager.GetCurrentBuyHistoryList();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].productID == productId)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsHaveOncePurchase()
    {
        // True as soon as the total history holds at least one entry, whatever its product.
        int totalHistoryListCount = PritevioPlatform.BuyManager.GetTotalHistoryListCount();

        if(totalHistoryListCount > 0)
        {
            return true;
        }

        return false;
    }

    public string GetRemainDay()
    {
        var list = PritevioPlatform.BuyManager.GetCurrentBuyHistoryList();
        double remainDay = 0;
        var currentDate = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();

        // Sums the days left on every current entry whose product has periodType "all", measured
        // against the platform clock rather than the device clock. For example, entries with 2.5
        // and 3.2 days left give 5.7.
        for (int i = 0; i < list.Count; i++)
        {
            var inAppProduct = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(list[i].productID);
            if (inAppProduct == null)
                continue;
            if (inAppProduct.periodType == "all")
            {
                // A period of 10000 ends the method at once with "Pass_lifetime", ignoring any
                // other entries.
                if(inAppProduct.period == 10000)
                {
                    return "Pass_lifetime";
                }
                else
                {
                    // endDate is a string built by BuyHistoryData from regDate plus the period,
                    // and it is parsed back here with DateTime.Parse.
                    TimeSpan time = DateTime.Parse(list[i].endDate) - currentDate;

                    // 0보다 작을때는 더하지 않는다
                    if (time.TotalDays > 0)
                    {
                        remainDay += time.TotalDays;
                    }
                }
            }
        }
        // With no qualifying entry, or only expired ones, remainDay stays 0 and the method yields
        // "Pass_upgrade".
        if (remainDay <= 0) 
        {
            return "Pass_upgrade";
        }
        else if (remainDay < 1) // 정수로 리턴해줄것이기 때문에 1 미만인경우 0을 리턴
        {
            return "0";
        }
        else
        {
            PDebug.Log("남은 날짜 : " + remainDay);
            // The cast truncates, so 5.7 days is returned as "5".
            return ((int)remainDay).ToString();
        }
        
    }

    /// <summary>
    /// Sends the history request and only logs whether it succeeded; nothing else is done with the
    /// result.
    /// </summary>
    private void FlowBuyHistory()
    {
        RequestBuyHistory((aRd) => 
        {
            ResultBuyHistory(aRd);
        });
    }

    private void ResultBuyHistory(ApiResultData aRd)
    {
        if (aRd.Success())
        {
            PDebug.Log("Result BuyHistory Success");
        }
        else
        {
            PDebug.Log("Result BuyHistory Fail");
        }
    }

	/// <summary>
	/// 만약 구독여부 체크가 꺼져있었다면 구독 소유 및 기간이 지났는지를 체크후 저장합니다.
	/// </summary>
	public void UpdateSubscriptionStatus()
	{
		// Whatever this returns, the method ends by running SetSubscriptionData, so the stored
		// flag is rewritten on every call.
		bool isCacheSubscription = Ralnerel.Billing.GoogleBilling.IsSubscriptionStatus();

		if (!isCacheSubscription)
			SetSubscriptionData();
		
		SetSubscriptionData();//로그인 시에만 체크하므로 강제 갱신 시켜준다
	}

	public bool CheckSubscriptionPermission()
	{
		// Any stored value other than the exact string "false" counts as permission, and a missing
		// key defaults to "false".
		string bSubscription = EncryptedPlayerPrefs.GetString("LastSubscription_Data", "false");
		if(bSubscription == "false")
			return false;
		else
			return true;
	}

	/// <summary>
	/// Chooses the stored flag along three paths. Online and logged in, it uses the billing status,
	/// or else the purchase time plus 31 days checked against the platform clock. Offline and
	/// logged in, it rebuilds the date saved earlier and applies the same 31-day window. Not logged
	/// in, it always stores "false".
	/// </summary>
	public void SetSubscriptionData()
	{
		// 단말에 저장된 결제정보가 있호 구글 결제 처리
		if (RalnerelApplicationContext.GetConext ().native.api.IsNetworkAccess ())
		{
			//로그인 체크 여부가 true일 경우만
			if (PritevioPlatform.GetAccountManager ().IsCheckLoginRecord ())
			{
				//구글 서브스크립션 정보를 받아서 영수증에 들어있는 구독의 기간이  아직 기간이 남을 경우만
				if(Ralnerel.Billing.GoogleBilling.IsSubscriptionStatus())
				{
					EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "true");
					EncryptedPlayerPrefs.SetString ("LastSubscription_Data_Date", Ralnerel.Billing.GoogleBilling.GetSubscriptionPurchaseTime().ToShortDateString());
				}
				else
				{
					//아직 구독이 유효한지를 체크
					DateTime datePriodDay = Ralnerel.Billing.GoogleBilling.GetSubscriptionPurchaseTime ().AddDays (31.0);
					DateTime checkday = PritevioPlatform.GetAppManager ().GetPlatformDateTime ().GetDateTime ();
					// Compare is negative when purchase time plus 31 days is earlier than now,
					// which marks the subscription expired; at exactly equal times it still counts
					// as valid.
					int diff = DateTime.Compare (datePriodDay, checkday);
					if (diff < 0)
					{
						EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "false");
					} 
					else 
					{
						EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "true");
					}
				}
			}
			else
			{
				// Even when logged out, the billing purchase time is saved as the date.
				EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "false");
				EncryptedPlayerPrefs.SetString ("LastSubscription_Data_Date", Ralnerel.Billing.GoogleBilling.GetSubscriptionPurchaseTime().ToShortDateString());
			}
		} 
		else 
		{
			//network가 없을 경우 캐쉬에 저장되어 있는 구독여부를 체크하고 결제 날짜를 기준으로 유효한 기간이 남았는지를 체크
			if (PritevioPlatform.GetAccountManager ().IsCheckLoginRecord ())
			{
				string DateString = EncryptedPlayerPrefs.GetString ("LastSubscription_Data_Date", string.Empty);
				if (string.IsNullOrEmpty (DateString))
				{
					EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "false");
				} else 
				{
					// The saved date is split on '/' and read as month, day and year in that
					// order. It must therefore be an M/d/yyyy-style short date, or the parts land
					// in the wrong fields or int.Parse throws.
					string[] buf = DateString.Split ('/');
					DateTime historyDay = new DateTime (int.Parse (buf [2]), int.Parse (buf [0]), int.Parse (buf [1]));

					DateTime datePriodDay = historyDay.AddDays (31.0);
					DateTime checkday = PritevioPlatform.GetAppManager ().GetPlatformDateTime ().GetDateTime ();
					int diff = DateTime.Compare (datePriodDay, checkday);
					if (diff < 0)
					{
						EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "false");
					} 
					else 
					{
						EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "true");
					}
				}
			} 
			else 
			{
				EncryptedPlayerPrefs.SetString ("LastSubscription_Data", "false");
				EncryptedPlayerPrefs.SetString ("LastSubscription_Data_Date", Ralnerel.Billing.GoogleBilling.GetSubscriptionPurchaseTime().ToShortDateString());
			}
		}
	}
}
