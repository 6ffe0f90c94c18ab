using UnityEngine;
using System.Collections.Generic;

public class FBLog
{
	private static bool IsInitComplete = false;
	
    public static void Init()
    {
		if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess()) return;

        if (FB.IsInitialized)
        {
            OnInitComplete();
        }
        else
        {
            FB.Init(OnInitComplete);
        }
    }

    public static void AppEvent(string eventName, float value = 0, string paramName = "", string paramValue = "")
    {
		if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess()) return;

        if (!FB.IsInitialized || !IsInitComplete)
        {
            return;
        }

        if (string.IsNullOrEmpty(paramName))
        {
            FB.AppEvents.LogEvent(eventName, value);
        }
        else
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add(paramName, paramValue);

            FB.AppEvents.LogEvent(eventName, value, parameters);
        }
    }
	 
    private static void OnInitComplete()
    {
		if (IsInitComplete) return;
		
        FB.ActivateApp();
		IsInitComplete = true;
		
		Debug.Log("FBLog OnInitComplete");
    }
}
