// Stand-in for the Prime31 StoreKit event manager: delivers the store's answers on a later frame, as the native plug-in does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<string> productListRequestFailedEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;

	private static StoreKitManager instance;
	private readonly Queue<Action> pending = new Queue<Action>();

	internal static void Post(Action action)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("StoreKitManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<StoreKitManager>();
		}
		instance.pending.Enqueue(action);
	}

	private void Update()
	{
		while (pending.Count > 0) pending.Dequeue()();
	}

	internal static void RaiseProductListReceived(List<StoreKitProduct> products)
	{
		if (productListReceivedEvent != null) productListReceivedEvent(products);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}
