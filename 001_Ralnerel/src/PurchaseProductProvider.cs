using UnityEngine;

public class PurchaseProductProvider
{
	public ProductProvideRequestProxy provideRequestProxy;
	
	public delegate void Callback(bool success, string receipt);
	
	private Callback onFinishProvide;
	
	private string receipt;
	private string productId;
	
	public void Provide(string productId, string receipt, Callback onFinishProvide)
	{
		this.onFinishProvide = onFinishProvide;
		this.receipt = receipt;
		this.productId = productId;
		
		RequestProductProvide();
	}
	
	public void BindingPurchaseRequester(ProductProvideRequestProxy provideProxy)
	{
		provideRequestProxy = provideProxy;
	}
	
	private void RequestProductProvide()
	{
		if (provideRequestProxy == null)
		{
			Debug.LogError("not binding provide request proxy : " + productId);
			return;
		}
		
		provideRequestProxy.AddRequestFinishListener(OnProvideComplete);
		
		provideRequestProxy.Request(productId, receipt);
		
		Debug.Log("RequestProductProvide // currentProductId : " + productId);
	}
	
	private void OnProvideComplete(bool result)
	{
		Debug.Log("OnProvideComplete : " + result);

		if (onFinishProvide != null)
		{
			onFinishProvide.Invoke(result, result ? receipt : null);
		}
	}
}
