// Stand-in for the Google sign-in plug-in: sign-in services are not rebuilt here. A login answers signed in with the
// e-mail named in SIGNIN_GOOGLE_EMAIL and a uid made from it; unset, every login answers failed.
using System;

public static class GoogleLoginHelper
{
	public static void Login(Action<GPLoginResult> onResult)
	{
		GPLoginResult result = new GPLoginResult();
		result.email = Environment.GetEnvironmentVariable("SIGNIN_GOOGLE_EMAIL");
		result.success = !string.IsNullOrEmpty(result.email);
		result.uid = result.success ? "google-" + result.email : null;
		UnityEngine.Debug.Log("GoogleLoginHelper.Login (stand-in): " + (result.success ? "signed in as " + result.email : "no sign-in service, login failed"));
		if (onResult != null) onResult(result);
	}

	public static void Logout()
	{
	}
}
