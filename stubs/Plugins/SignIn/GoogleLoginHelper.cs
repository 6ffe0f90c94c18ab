// Stand-in for the Google sign-in plug-in: sign-in services are not rebuilt here, so every login answers failed.
using System;

public static class GoogleLoginHelper
{
	public static void Login(Action<GPLoginResult> onResult)
	{
		GPLoginResult result = new GPLoginResult();
		result.success = false;
		UnityEngine.Debug.Log("GoogleLoginHelper.Login (stand-in): no sign-in service, login failed");
		if (onResult != null) onResult(result);
	}

	public static void Logout()
	{
	}
}
