// Stand-in for the Prime31 StoreKit (iOS in-app purchase) plug-in: a billing service that answers UNPAID.
using System.Collections.Generic;

public class StoreKitBinding
{
	public static void requestProductData(string[] productIdentifiers)
	{
		List<StoreKitProduct> products = new List<StoreKitProduct>();
		foreach (string id in productIdentifiers) products.Add(new StoreKitProduct(id));
		StoreKitManager.Post(() => StoreKitManager.RaiseProductListReceived(products));
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		StoreKitManager.Post(() => StoreKitManager.RaisePurchaseFailed("unpaid: no store on this machine (" + productIdentifier + ")"));
	}
}
