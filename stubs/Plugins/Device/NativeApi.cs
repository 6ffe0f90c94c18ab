// Stand-in for the app's native device plug-in API: network state from the engine, store pages opened as URLs,
// camera and gallery pictures read from image files named by DEVICE_CAMERA_IMAGE / DEVICE_GALLERY_IMAGE (unset: the user cancels).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Ralnerel.PluginModule
{
	public class NativeApi
	{
		private readonly List<string> queriedSkus = new List<string>();

		public bool IsNetworkAccess()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>Opens the store page of an app id (package name or store id), or the address itself when given one.</summary>
		public void OpenAppStore(string appId)
		{
			if (string.IsNullOrEmpty(appId))
				return;
			if (appId.Contains("://"))
				Application.OpenURL(appId);
			else if (Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
				Application.OpenURL("itms-apps://itunes.apple.com/app/id" + appId);
			else
				Application.OpenURL("market://details?id=" + appId);
		}

		public void Camera(Callback<Texture2D> callback)
		{
			Pick("DEVICE_CAMERA_IMAGE", "camera", callback);
		}

		public void PhotoGallery(Callback<Texture2D> callback)
		{
			Pick("DEVICE_GALLERY_IMAGE", "gallery", callback);
		}

		private static void Pick(string variable, string source, Callback<Texture2D> callback)
		{
			string path = System.Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Debug.Log("NativeApi (stand-in): no " + source + " picture (" + variable + " names no file), cancelled");
				return;
			}
			Texture2D tex = new Texture2D(2, 2);
			if (!tex.LoadImage(File.ReadAllBytes(path)))
			{
				Debug.Log("NativeApi (stand-in): " + path + " is no image, cancelled");
				return;
			}
			if (callback != null)
				callback(tex);
		}

		/// <summary>The native store side remembers the SKUs the app asked about.</summary>
		public void GoogleQueryInventory(string[] skus)
		{
			if (skus == null)
				return;
			foreach (string sku in skus)
				if (!queriedSkus.Contains(sku))
					queriedSkus.Add(sku);
		}

		/// <summary>JSON details of a SKU asked about before; empty for any other.</summary>
		public string GetGoogleSkuDetail(string sku)
		{
			if (sku == null || !queriedSkus.Contains(sku))
				return string.Empty;
			SimpleJSON.JSONClass detail = new SimpleJSON.JSONClass();
			detail.Add("productId", sku);
			return detail.ToString();
		}
	}
}
