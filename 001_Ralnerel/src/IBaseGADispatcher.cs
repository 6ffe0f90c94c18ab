/*
 * Contract for an analytics sender. Once initialised with a tracking id, it logs events, screens
 * and purchases and sets custom dimensions, either by index or as a set.
 */
using UnityEngine;

public interface IBaseGADispatcher
{
	void Init(string trackingId);

	void EventLog(string category, string action, string label = "");

	void ScreenLog (string screenName);

	void Purchase(string transactionId, string productName, string sku, string category, string price, string quantity, string currencyCode);

	void SetCustomDimension (int idx, string value);

	void SetScreenWithCustomDimensions (string screenName, GACustomDimensionDataSet dimensions);

	void SetEventWithCustomDimensions (string category, string action, string label, GACustomDimensionDataSet dimensions);
}
