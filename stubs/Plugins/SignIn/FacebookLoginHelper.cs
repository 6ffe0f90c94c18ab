// Stand-in for the Facebook sign-in plug-in: sign-in services are not rebuilt here, so every login answers failed.
using System;

public static class FacebookLoginHelper
{
	public static void Login(Action<FBLoginResult> onResult)
	{
		FBLoginResult result = new FBLoginResult();
		result.success = false;
		UnityEngine.Debug.Log("FacebookLoginHelper.Login (stand-in): no sign-in service, login failed");
		if (onResult != null) onResult(result);
	}
}
