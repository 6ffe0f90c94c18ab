// Stand-in for the Facebook SDK's static FB API: initialising succeeds locally; app events are only logged.
using System;
using System.Collections.Generic;

public static class FB
{
	public class AppEventsApi
	{
		public void LogEvent(string logEvent, float valueToSum = 0, Dictionary<string, object> parameters = null)
		{
			UnityEngine.Debug.Log("FB app event (stand-in, not sent): " + logEvent + " " + valueToSum);
		}
	}

	private static bool initialized;
	private static readonly AppEventsApi appEvents = new AppEventsApi();

	public static bool IsInitialized
	{
		get { return initialized; }
	}

	public static AppEventsApi AppEvents
	{
		get { return appEvents; }
	}

	public static void Init(Action onInitComplete)
	{
		initialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void ActivateApp()
	{
		UnityEngine.Debug.Log("FB.ActivateApp (stand-in)");
	}
}
