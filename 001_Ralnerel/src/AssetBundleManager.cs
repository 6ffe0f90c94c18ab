using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 불러온 에셋번들을 주소(또는 아이디)와 버전으로 보관한다.
/// </summary>
public static class AssetBundleManager
{
	private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	private static string MakeKey(string url, int version)
	{
		return url + "#" + version;
	}

	public static void addAssetBundle(string url, int version, AssetBundle assetBundle)
	{
		if (url == null || assetBundle == null)
		{
			return;
		}
		bundles[MakeKey(url, version)] = assetBundle;
	}

	/// <summary>
	/// The bundle kept under the url and version, or null.
	/// </summary>
	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		if (url != null && bundles.TryGetValue(MakeKey(url, version), out bundle))
		{
			return bundle;
		}
		return null;
	}

	public static void Unload(string url, int version, bool allObjects)
	{
		if (url == null)
		{
			return;
		}
		string key = MakeKey(url, version);
		AssetBundle bundle;
		if (bundles.TryGetValue(key, out bundle))
		{
			if (bundle != null)
			{
				bundle.Unload(allObjects);
			}
			bundles.Remove(key);
		}
	}
}
