// Stand-in for the native web-view plug-in: opens nothing, logs the address it was asked to show.
public static class WebviewPlugin
{
	public static string LastUrl;

	public static void Load(string url)
	{
		LastUrl = url;
		UnityEngine.Debug.Log("WebviewPlugin.Load (stand-in, nothing opened): " + url);
	}
}
