// Stand-in for the Prime31 StoreKit product record: the stand-in store knows only the asked product ids.
public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string currencySymbol;
	public string currencyCode;
	public string formattedPrice;

	public StoreKitProduct(string productIdentifier)
	{
		this.productIdentifier = productIdentifier;
		this.title = productIdentifier;
		this.description = string.Empty;
		this.price = "0";
		this.currencySymbol = string.Empty;
		this.currencyCode = string.Empty;
		this.formattedPrice = string.Empty;
	}
}
