using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using TapjoyUnity;

namespace Ralnerel.Billing
{
	public class IosBilling
	{
        public delegate void Callback(bool success);
		public delegate void PurchaseCallback(bool success, string receipt);
	
		public static PurchaseProductProvider		provider 		= new PurchaseProductProvider();
		private static PurchaseCallback 			onFinishPurchase;
		private static Callback						onRequestProductData;
		private static List<StoreKitProduct> 		products;
		
		public static void Init ()
		{
			StoreKitManager.productListReceivedEvent += HandleProductListReceivedEvent;
			StoreKitManager.purchaseSuccessfulEvent+= HandlePurchaseSuccessfulEvent;
			StoreKitManager.purchaseFailedEvent += HandleFailedEvent;
			StoreKitManager.purchaseCancelledEvent += HandleFailedEvent;
			StoreKitManager.productListRequestFailedEvent += HandleFailedRequestProductListEvent;
		}
		
		public static PurchaseProductProvider GetProvider()
		{
			return provider;
		}
		
		private static void HandlePurchaseSuccessfulEvent(StoreKitTransaction transaction)
		{
			byte[] receiptBytes = Convert.FromBase64String(transaction.base64EncodedTransactionReceipt);
			string receipt = Encoding.UTF8.GetString(receiptBytes);
			
			/* tracking */
			StoreKitProduct product = GetProduct(transaction.productIdentifier);
			
			if (product != null)
			{
				Tapjoy.TrackPurchaseInAppleAppStore( product.productIdentifier, product.currencyCode,
				                                     double.Parse(product.price), transaction.transactionIdentifier );
				
				/* Log */
				TapjoyLog.PurchaseComplete(transaction.productIdentifier);
				
				SendPurchaseLog(transaction, product);
			}
			
			if (provider != null)
			{
				provider.Provide(transaction.productIdentifier, receipt, OnFinishProvideProduct);
			}
			else
			{
				CallFinishPurchaseDelegation(true, receipt);	
			}
		}
		
		private static void SendPurchaseLog(StoreKitTransaction transaction, StoreKitProduct product)
		{
			GALog.Purchase(transaction.transactionIdentifier, product.title, transaction.productIdentifier, "ios", 
						   product.price, transaction.quantity.ToString(), product.currencyCode);
		}
		
		private static void OnFinishProvideProduct(bool success, string receipt)
		{
			CallFinishPurchaseDelegation(success, receipt);	
		}
		
		/// <summary>
		/// 상품목록을 불러옵니다.
		/// </summary>
		public static void RequsetProducts(string[] productIdentifiers, Callback onFinishRequestProductData = null)
		{
			StoreKitBinding.requestProductData(productIdentifiers);
			
			onRequestProductData = onFinishRequestProductData;
		}
		
		/// <summary>
		/// 특정 상품을 구매합니다.
		/// </summary>
		public static void Purchase(string productIdentifier, PurchaseCallback onFinishPurchase = null)
		{
			if (IosBilling.onFinishPurchase != null)
			{
				Debug.Log("block : only one purchase transaction");
				return;	
			}
			
			StoreKitBinding.purchaseProduct( productIdentifier, 1 );
			IosBilling.onFinishPurchase = onFinishPurchase;
			/* Log */
			TapjoyLog.PurchaseTry(productIdentifier);
		}
		
		private static void HandleProductListReceivedEvent( List<StoreKitProduct> list )
		{
			products = list;
			
			foreach (StoreKitProduct p in list)
			{
				Debug.Log(p.ToString());
			}
			
			if (onRequestProductData != null)
			{
				onRequestProductData(true);
			}
			
			onRequestProductData = null;
		}
		
		private static void HandleFailedEvent( string text )
		{
			Debug.Log("HandleFailedEvent : " + text);
            	CallFinishPurchaseDelegation(false);
		}
		
		private static void HandleFailedRequestProductListEvent(string text)
		{
			Debug.Log("HandleFailedRequestProductListEvent : " + text);
			
			if (onRequestProductData != null)
			{
				onRequestProductData(false);
			}
			
			onRequestProductData = null;
		}
		
		private static StoreKitProduct GetProduct(string identifier)
		{
			if (products == null) return null;
			
			for (int i = 0; i<products.Count; i++)
			{
				if (products[i].productIdentifier == identifier)
				{
					return products[i];
				}
			}
			
			return null;
		}
		
		private static void CallFinishPurchaseDelegation(bool success, string receipt = null)
		{
			if (onFinishPurchase != null) onFinishPurchase(success, receipt);
			onFinishPurchase = null;
		}
	}
}
