using UnityEngine;

public abstract class ProductProvideRequestProxy
{
	public delegate void OnRequestFinish(bool success);
	
	private event OnRequestFinish onRequestFinish;
	
	public abstract void Request(string productId, string receipt);
	
	public void AddRequestFinishListener(OnRequestFinish addEvent)
	{
		onRequestFinish += addEvent;
	}
	
	public virtual void OnRequestComplete(bool success)
	{
		if (onRequestFinish != null)
		{
			onRequestFinish(success);
		}
	}
}
