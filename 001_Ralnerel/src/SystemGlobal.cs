/*
 * Process-wide static flags and strings shared across scenes, such as offline-mode state, login
 * and banner-close flags, and asset bundle URLs; each starts at the value shown and keeps its
 * value across scene loads.
 */
using UnityEngine;

public class SystemGlobal
{
	public static string LocalDateSaveforLogout = null;

	public static bool firstMainLanding = true;
	public static bool offlineMode = false;
	public static bool tryEscapeOfflineMode = false;
	public static bool pritevioServerErrorforceOfflineMode = false;
	public static bool isQuickJoin = false;
	public static bool lockRalnerelAutoLogin = false;
	public static bool ban00isClose = false;
	public static bool ban01isClose = false;
	public static bool ban02isClose = false;
	public static string mainBroadcast = "None";
	public static string preLoadSceneName = "OBBEVO_SplashScene";
	public static bool actionLogEpisodeClear = false;
	public static string defaultAssetBundleUrl = string.Empty;
	public static string downloadAssetBundleUrl = string.Empty;
}
