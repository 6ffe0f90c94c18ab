// Stand-in for the Prime31 StoreKit transaction record (never produced: the billing stand-in answers unpaid).
public class StoreKitTransaction
{
	public string productIdentifier;
	public string transactionIdentifier;
	public string base64EncodedTransactionReceipt;
	public int quantity;
}
