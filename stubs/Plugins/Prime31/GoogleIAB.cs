// Stand-in for the Prime31 Google In-App Billing plug-in: a billing service that answers UNPAID.
// Inventory queries succeed with no purchases and the asked SKUs' info; every purchase ends in purchaseFailedEvent.
using System.Collections.Generic;

public class GoogleIAB
{
	private static bool autoVerifySignatures;

	public static void init(string publicKey)
	{
		UnityEngine.Debug.Log("GoogleIAB.init (stand-in: no store on this machine)");
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		autoVerifySignatures = shouldVerify;
	}

	public static bool areSubscriptionsSupported()
	{
		return true;
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) infos.Add(new GoogleSkuInfo(sku));
		GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), infos));
	}

	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("unpaid: no store on this machine (" + sku + ")"));
	}

	public static void consumeProduct(string sku)
	{
		GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("item not owned: " + sku));
	}
}
