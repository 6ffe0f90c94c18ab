using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using TapjoyUnity;

namespace Ralnerel.Billing
{
	public class GoogleBilling 
	{
		public delegate void Callback(bool success);
		public delegate void PurchaseCallback(bool success, string receipt);
		
		private static List<GoogleSkuInfo> skuInfoList;
		
		private static PurchaseProductProvider provider = new PurchaseProductProvider();
		private static PurchaseCallback onFinishPurchase;
		private static Callback onFinishInventoryQuery;
		
		private static bool bindedEvents = false;
		private static bool querySuccess = false;
		
		private static bool isSubscription = false;
		private static System.DateTime purchaseSubscriptionDateTime;
		
		public static void Init()
		{
			if (querySuccess) return;
			
			GoogleIAB.init( "YOUR_GOOGLE_PLAY_LICENSE_KEY" );
            GoogleIAB.setAutoVerifySignatures(true);
            
            BindingEvents();
		}
		
		public static PurchaseProductProvider GetProvider()
		{
			return provider;
		}
		
		private static void BindingEvents()
		{
			if (bindedEvents) return;
			
			GoogleIABManager.queryInventorySucceededEvent += HandleQueryInventorySucceededEvent;
			GoogleIABManager.purchaseSucceededEvent += HandlePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += HandleConsumePurchaseSucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += HandleFailedQueryEvent;
			GoogleIABManager.purchaseFailedEvent += HandleFailedEvent;
			GoogleIABManager.consumePurchaseFailedEvent += HandleFailedEvent;
			
			bindedEvents = true;
		}
		
		/// <summary>
		/// 상품목록을 불러옵니다.
		/// </summary>
		public static void QueryProducts(string[] skus, Callback onFinishQuery = null)
		{
			GoogleIAB.queryInventory( skus );
            
            RalnerelApplicationContext.GetConext().native.api.GoogleQueryInventory(skus);
			
			onFinishInventoryQuery = onFinishQuery;
		}
		
		private static void HandleConsumePurchaseSucceededEvent(GooglePurchase obj)
		{
			Debug.Log("HandleConsumePurchaseSucceededEvent");
			
			string json = obj.originalJson;
			
			if (provider != null)
			{
				provider.Provide(obj.productId, json, OnFinishProvideProduct);
			}
			else
			{
				CallFinishPurchaseDelegation(true, json);
			}
		}
		
		private static void HandlePurchaseSucceededEvent(GooglePurchase purchase) 
		{
			Debug.Log("HandlePurchaseSucceededEvent");
			
			JSONNode json = JSON.Parse(purchase.originalJson);
			
			if (json["autoRenewing"] == null && (int)purchase.purchaseState == 0)
			{
				Consume(purchase.productId);
			}
			else // Subscription
			{
				provider.Provide(purchase.productId, purchase.originalJson, OnFinishProvideProduct);
				ProvideSubscription(purchase);
				CallFinishPurchaseDelegation(true, purchase.originalJson);
			}
			
			// tracking
			string skuJson = RalnerelApplicationContext.GetConext().native.api.GetGoogleSkuDetail( purchase.productId );
            	
			Tapjoy.TrackPurchaseInGooglePlayStore( skuJson, purchase.originalJson, purchase.signature );
			
			/* Log */
			TapjoyLog.PurchaseComplete(purchase.productId);
			
			SendPurchaseLog(purchase);
		}
		
		private static void SendPurchaseLog(GooglePurchase purchase)
		{
            GoogleSkuInfo skuInfo = null;
			
			if (skuInfoList == null) return;
			
			for (int i=0; i<skuInfoList.Count; i++)
			{
				if (skuInfoList[i].productId == purchase.productId)
				{
					skuInfo = skuInfoList[i];
                    break;
                }
            }
            if (skuInfo == null) return;
			
            GALog.Purchase(purchase.orderId, purchase.packageName, purchase.productId, "android", skuInfo.price, "1", string.Empty);
		}
		
		private static void OnFinishProvideProduct(bool success, string receipt)
		{
			CallFinishPurchaseDelegation(success, receipt);	
		}
		
		private static void HandleQueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> products)
		{
            isSubscription = false;
			
			foreach (GooglePurchase p in purchases)
			{
				Debug.Log("purchases : " + p.productId + " / " + p.type + " / " + p.purchaseState + " / " + p.originalJson);
                
                JSONNode json = JSON.Parse(p.originalJson);
				
                if (json["autoRenewing"] == null)
				{
					if ((int)p.purchaseState == 0)
					{
						Consume(p.productId);
					}
				}
				else
				{
                    string ar = (string)json["autoRenewing"];
                    ProvideSubscription(p);
                }
			}
			
			foreach (GoogleSkuInfo p in products)
			{
				Debug.Log("products : " + p.productId + " / " + p.type + " / " + p.price);
			}
			
			skuInfoList = products;
            
			if (onFinishInventoryQuery != null)
			{
				onFinishInventoryQuery(true);
			}
			
			onFinishInventoryQuery = null;
			
			BindingEvents();
			
			querySuccess = true;
		}
        
        private static void ProvideSubscription(GooglePurchase p)
        {
            isSubscription = true;
            purchaseSubscriptionDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            purchaseSubscriptionDateTime = purchaseSubscriptionDateTime.AddMilliseconds(p.purchaseTime).ToLocalTime();
        }
		
		/// <summary>
		/// 특정 상품을 구매합니다.
		/// </summary>
		public static void Purchase(string sku, PurchaseCallback onFinishPurchase = null)
		{       
            Debug.Log("Google Purchase : " + sku);
            
            if (GoogleBilling.onFinishPurchase != null)
			{
				Debug.Log(GoogleBilling.onFinishPurchase);
				Debug.Log("block : only one purchase transaction");
				return;	
			}
            
			GoogleIAB.purchaseProduct(sku);
			GoogleBilling.onFinishPurchase = onFinishPurchase;
		}
		
		/// <summary>
		/// 특정 상품을 사용처리(소모) 합니다.
		/// </summary>
		public static void Consume(string sku)
		{
			GoogleIAB.consumeProduct( sku );
		}
        
        /// <summary>
		/// 정기결제 상황
		/// </summary>
        public static bool IsSubscriptionStatus()
        {
            if (!GoogleIAB.areSubscriptionsSupported())
            {
                Debug.Log("areSubscriptionsSupported false");
                return false;
            }
                
            if (!querySuccess) 
            {
                Debug.Log("not google queried complete");
                return false;
            }
            else 
            {
                return isSubscription;
            }
        }
		
        /// <summary>
		/// 정기결제 시작 날짜 반환
		/// </summary>
        public static System.DateTime GetSubscriptionPurchaseTime()
        {
            return purchaseSubscriptionDateTime;
        }
        
		private static void HandleFailedEvent( string text )
		{
			Debug.Log("HandleFailedEvent : " + text);
           	CallFinishPurchaseDelegation(false);
		}
		
		private static void HandleFailedQueryEvent(string text)
		{
			Debug.Log("HandleFailedQueryEvent : " + text);
			
			if (onFinishInventoryQuery != null)
			{
				onFinishInventoryQuery(false);
			}
			
			onFinishInventoryQuery = null;
		}
		
		private static void CallFinishPurchaseDelegation(bool success, string receipt = null)
		{
			if (onFinishPurchase != null) onFinishPurchase(success, receipt);
			onFinishPurchase = null;
		}
	}
}
