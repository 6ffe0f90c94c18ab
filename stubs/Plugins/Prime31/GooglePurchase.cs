// Stand-in for the Prime31 Google In-App Billing purchase record (never produced: the billing stand-in answers unpaid).
public class GooglePurchase
{
	public string packageName;
	public string orderId;
	public string productId;
	public string developerPayload;
	public string type;
	public double purchaseTime;
	public int purchaseState;
	public string purchaseToken;
	public string signature;
	public string originalJson;
}
