// Stand-in for the Facebook sign-in plug-in: sign-in services are not rebuilt here. A login answers signed in with the
// e-mail named in SIGNIN_FACEBOOK_EMAIL and a uid made from it; unset, every login answers failed.
using System;

public static class FacebookLoginHelper
{
	public static void Login(Action<FBLoginResult> onResult)
	{
		FBLoginResult result = new FBLoginResult();
		result.email = Environment.GetEnvironmentVariable("SIGNIN_FACEBOOK_EMAIL");
		result.success = !string.IsNullOrEmpty(result.email);
		result.uid = result.success ? "facebook-" + result.email : null;
		UnityEngine.Debug.Log("FacebookLoginHelper.Login (stand-in): " + (result.success ? "signed in as " + result.email : "no sign-in service, login failed"));
		if (onResult != null) onResult(result);
	}
}
