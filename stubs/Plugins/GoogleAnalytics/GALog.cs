// Stand-in for the Google Analytics plug-in's static facade: every hit is only logged, never sent.
public static class GALog
{
	public static void ScreenLog(string screenName)
	{
		UnityEngine.Debug.Log("GA screen (stand-in, not sent): " + screenName);
	}

	public static void SetScreenWithCustomDimensions(string screenName, GACustomDimensionDataSet dimensions)
	{
		UnityEngine.Debug.Log("GA screen (stand-in, not sent): " + screenName + " " + dimensions);
	}

	public static void SetEventWithCustomDimensions(string category, string action, string label, GACustomDimensionDataSet dimensions)
	{
		UnityEngine.Debug.Log("GA event (stand-in, not sent): " + category + " / " + action + " / " + label + " " + dimensions);
	}

	public static void Purchase(string transactionId, string productName, string sku, string category, string price, string quantity, string currencyCode)
	{
		UnityEngine.Debug.Log("GA purchase (stand-in, not sent): " + transactionId + " " + sku);
	}
}
