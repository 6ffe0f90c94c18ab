// Stand-in for the Android navigation-bar plug-in: there is no soft-key bar on this machine, so there is nothing to hide.
public static class DisableSoftKey
{
	public static void DisableNavUI()
	{
	}
}
