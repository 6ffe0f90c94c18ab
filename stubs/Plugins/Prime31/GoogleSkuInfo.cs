// Stand-in for the Prime31 Google In-App Billing SKU details: the stand-in store knows only the asked product ids.
public class GoogleSkuInfo
{
	public string title;
	public string price;
	public string type;
	public string description;
	public string productId;

	public GoogleSkuInfo(string productId)
	{
		this.productId = productId;
		this.title = productId;
		this.price = string.Empty;
		this.type = "inapp";
		this.description = string.Empty;
	}
}
