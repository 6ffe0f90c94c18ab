/*
 * Loads Unity asset bundles in two ways. LoadDefaultAsset reads the bundle packed inside the
 * Android package, and Load fetches the server's patch list and downloads each listed bundle in
 * turn. Both ways store loaded bundles in assetBundleDic, keyed by resource id, and register them
 * with AssetBundleManager by URL. OnFinish is where both end: it hands the dictionary to the
 * binder, refreshes the localized XML, then fires onFinish and a final 100 progress. Download
 * state is kept per id and version in PlayerPrefs, and IsCached checks it together with Unity's
 * cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ralnerel;
using Ralnerel.Util;
using Pritevio.Obbevo;

/// <summary>
/// Resource control is to synchronize the Resource Server.
/// </summary>
public class PatchBundleResourceLoader : MonoBehaviour
{
		/// <summary>
		/// Receives whole percentages from 0 to 100 while a bundle loads; each bundle starts again
		/// from 0.
		/// </summary>
		public OnProgress onProgress;
		public Callback onFinish;

		private string resUrl = "";
		private ResourceProperty[] resourcePropertys;
		private IBindingBundleResource binder;

		/// <summary>
		/// Bundles loaded so far, keyed by resource id; a later load for the same id replaces the
		/// entry.
		/// </summary>
		private Dictionary<string, AssetBundle> assetBundleDic = new Dictionary<string, AssetBundle> ();

		private string assetPath;

		void Awake ()
		{
				assetPath = "jar:file://" + Application.dataPath + "!/assets/Android";
		}

		/**
		 * 내장 에셋번들 불러옴
		 */
		public void LoadDefaultAsset ()
		{
				// The binder is set before the coroutine starts so that OnFinish can pass the
				// embedded bundle to Resource.
				SetBundleResourceBinder (new Resource ());
				StartCoroutine (LoadDefaultAssetCoroutine ());
		}	

		/**
		 * 새로운 Resource Load 프로세스
		 * */
		public void Load ()
		{
				// The patch URL and list must already be available from the service client; the
				// list is copied before downloading starts.
				resUrl = OBBEVOServiceClient.Patch.url;
				ParsingResourceList ();
				
				StartCoroutine (DownloadResource ());
		}

		/**
		 * Set a binder for the loaded resources binding.
		 * @see UrlResourceLoader.IBundleResourceBinder
		 */
		public void SetBundleResourceBinder (IBindingBundleResource binder)
		{
				this.binder = binder;
		}

		public Dictionary<string, AssetBundle> GetAssetbundles ()
		{
				return assetBundleDic;
		}

		public void ParsingResourceList ()
		{
				// Copies the server's patch list into an array and saves it under "resource_list",
				// so DownloadResource can recover the list from local storage if this field is
				// still null.
				resourcePropertys = new ResourceProperty[OBBEVOServiceClient.Patch.GetPatchResList ().Count];
				for (int i = 0; i < resourcePropertys.Length; i++) {
						resourcePropertys [i] = OBBEVOServiceClient.Patch.GetPatchResList () [i];
				}

				LocalMemory.Save<ResourceProperty[]> ("resource_list", resourcePropertys);
		}

		public bool IsDownloadedAllResource ()
		{
				// Reports false until a list has been parsed or loaded; an empty list reports
				// true.
				if (resourcePropertys == null) {
						return false;
				}

				for (int i = 0; i < resourcePropertys.Length; i++) {
						ResourceProperty prop = resourcePropertys [i];
						if (IsCached (prop) == false) {
								return false;
						}
				}
				return true;
		}

		private IEnumerator DownloadResource ()
		{
				if (resourcePropertys == null) {
						// Falls back to the list saved by ParsingResourceList; with neither list
						// available, the loader finishes without downloading.
						resourcePropertys = LocalMemory.Load<ResourceProperty[]> ("resource_list");
				}
				
				if (resourcePropertys == null) {
						OnFinish ();
						yield break;
				}
				
				// Downloads run one after another, each waiting for the one before; without
				// network access they are skipped, but OnFinish still runs.
				if (RalnerelApplicationContext.GetConext ().native.api.IsNetworkAccess ()) {	
						for (int i = 0; i < resourcePropertys.Length; i++) {
								ResourceProperty p = resourcePropertys [i];
								yield return StartCoroutine (DownloadAssetBundle (p));
						}
				}
				OnFinish ();
		}

		private IEnumerator LoadDefaultAssetCoroutine ()
		{
				// Default asset bundle module load
				yield return StartCoroutine (LoadDefaultAssetBundle ());
				// Network check ( user refusal )
				if (RalnerelApplicationContext.GetConext ().native.api.IsNetworkAccess () == false) {
						// With no network access, the bundles loaded so far are handed on here;
						// the version check below starts in either case.
						OnFinish ();
				}
				// Application version check
				OBBEVOSplashSceneMain splashMain = GetComponent<OBBEVOSplashSceneMain>();
				// Expects the splash scene's main component on this same GameObject.
				splashMain.StartAppVersionCheck();
		}

		private IEnumerator LoadDefaultAssetBundle ()
		{
				PDebug.LogError ("##################### Load Default Asset Bundle ########################");
				// The file name is "text_patch_res_30.unity3d"; DownloadAssetBundle compares
				// server versions against the same constant 30.
				SystemGlobal.defaultAssetBundleUrl = System.IO.Path.Combine (assetPath, "text_patch_res_" + 30 + ".unity3d");
		
				// LoadFromCacheOrDownload needs Unity's cache to be ready, so this polls once per
				// frame.
				while (!Caching.ready) {
						yield return null;
				}
		
				// Every bundle uses version 0, which matches the IsVersionCached check in
				// IsCached.
				using (WWW www = WWW.LoadFromCacheOrDownload (SystemGlobal.defaultAssetBundleUrl, 0)) {
						while (www.isDone == false) {
								if (onProgress != null) {
										// Progress is cut to a whole percent, e.g. 0.456 becomes
										// 45.
										onProgress (((int)(www.progress * 100f)));
								}
								yield return null;
				}
				// Only an error mentioning "Couldn't open file" is logged; on any error the bundle
				// is neither stored nor registered.
				if (www.error != null) {
					if (www.error.Contains ("Couldn't open file")) {
						PDebug.LogError ("디폴트 에셋 번들 파일이 없습니다. 파일을 추가해주세요.");
						PDebug.LogError ("[ERROR!!!] WWW Error : " + www.error);
					}
				}
				else 
				{
						if(onProgress != null) {
								onProgress(100);
						}
					// Stored under "text_asset", the id Resource.SetBundleResource looks for. No
					// PlayerPrefs flag is written, so IsCached never counts this embedded bundle.
					OnLocalDownloadComplete ("text_asset", www);
					PDebug.LogError ("기본 resource download complete : " + SystemGlobal.defaultAssetBundleUrl);
				}
					yield return www;
				}
		}

		private IEnumerator DownloadAssetBundle (ResourceProperty prop)
		{
				// Get download url.
				PDebug.LogError ("##################### ONLINE ########################");
				// For the text bundle, a server version above 30 (e.g. "31") triggers a download;
				// "30" or lower clears the URL and the embedded bundle stays. int.Parse throws on
				// a non-numeric version. Every other id is downloaded.
				if (prop.id == "text_asset") {
						if (30 < int.Parse (prop.ver)) {
								SystemGlobal.downloadAssetBundleUrl = GetDownloadUrl (prop);
						} else {
								SystemGlobal.downloadAssetBundleUrl = null;
								PDebug.LogError ("현재 내장된 에셋번들 파일이 최신 상태이다.=> 서버에서 Bundle Download 과정 PASS!!");
						}
				} else {
						SystemGlobal.downloadAssetBundleUrl = GetDownloadUrl (prop);
				}
				
				// Before any download, the embedded bundle is unloaded through AssetBundleManager;
				// this happens for every id that has a URL, not only the text bundle.
				if (!string.IsNullOrEmpty (SystemGlobal.downloadAssetBundleUrl)) {
						// 기본 에셋번들 unload - 다운로드하기 위해
						AssetBundleManager.Unload (SystemGlobal.defaultAssetBundleUrl, 0, true);
			
						while (!Caching.ready) {
								yield return null;
						}
			
						// Uses Unity's cached copy for this URL at version 0 when one exists, and
						// downloads it otherwise.
						using (WWW www = WWW.LoadFromCacheOrDownload (SystemGlobal.downloadAssetBundleUrl, 0)) {

								while (www.isDone == false) {
										if (onProgress != null) {
												onProgress (((int)(www.progress * 100f)));
										}
										yield return null;
					}
					// A failed download is logged and skipped with no cache flag set, and
					// DownloadResource moves on to the next bundle.
					if (www.error != null) {
						PDebug.Log ("[ERROR!!] Can't download asset bundle File. Path: " + SystemGlobal.downloadAssetBundleUrl);
						PDebug.LogError ("Bundle 파일을 다운받을 수 없습니다. Path : " + SystemGlobal.downloadAssetBundleUrl);
						PDebug.LogError ("[ERROR!!!] WWW Error : " + www.error);
					} else {
						PDebug.LogError ("Download bundle File Success. Path : " + SystemGlobal.downloadAssetBundleUrl);
						if (onProgress != null) {
							onProgress (100);
						}
						OnDownloadComplete (prop, www);
					}
					yield return www;
				}
		} 
	}

	void RestartApp ()
	{
		// Sets the first-landing flag, then reloads the splash scene by name.
		SystemGlobal.firstMainLanding = true;
		Application.LoadLevel("OBBEVO_SplashScene");
	}

		/**
		 * the old resource delete.
		 * 
		 * @param resName
		 */
		private void DeleteOldResource (string resName)
		{
				// Drops the extension after the last dot, e.g. "a.b.unity3d" becomes "a.b"; a name
				// with no dot deletes nothing.
				int index = resName.LastIndexOf ('.');
				if (index != -1) {
						string resPath = resName.Substring (0, resName.LastIndexOf ('.'));
						IOUtil.DeleteResource (resPath); 
				}
		}

		/**
		 * Saving data , Callback, etc ..  when direct loader.
		 * 
		 * @param prop
		 * @param www
		 * 			WWW instance for downloading
		 */
		private void OnDownloadComplete (ResourceProperty prop, WWW www)
		{
				if (assetBundleDic.ContainsKey (prop.id)) {
						// Replaces any earlier bundle for this id, such as the embedded text
						// bundle.
						assetBundleDic [prop.id] = www.assetBundle;
				} else {
						assetBundleDic.Add (prop.id, www.assetBundle);
				}
				// Marks this id and version as downloaded, e.g. key "res.text_asset.31"; IsCached
				// reads the same key.
				PlayerPrefs.SetInt ("res." + prop.id + "." + prop.ver, 1);

				AssetBundleManager.addAssetBundle (www.url, 0, www.assetBundle);
		}

		private void OnLocalDownloadComplete (string id, WWW www)
		{
				if (assetBundleDic.ContainsKey (id)) {
						assetBundleDic [id] = www.assetBundle;
				} else {
						assetBundleDic.Add (id, www.assetBundle);
				}

				AssetBundleManager.addAssetBundle (www.url, 0, www.assetBundle);
		}

		private bool IsCached (ResourceProperty prop)
		{
				// A bundle counts as cached only when both the PlayerPrefs flag and Unity's cache
				// entry for the same URL at version 0 exist.
				int isPlayerPref = PlayerPrefs.GetInt ("res." + prop.id + "." + prop.ver, 0);
				// download url을 직접해도 "%2" 때문에 caching으로 처리하고 있음.
				if (Caching.IsVersionCached (GetDownloadUrl (prop), 0) && isPlayerPref == 1) {
						return true;
				}

				return false;
		}

		private string GetDownloadUrl (ResourceProperty prop)
		{
				// Builds "<resUrl>/Android/<name>_<ver>.unity3d"; the same string is used to
				// download and to query the cache, so the two stay in step.
				return GetResUrl () + prop.name + "_" + prop.ver + ".unity3d";
		}

		private string GetResUrl ()
		{
				// RuntimePlatform.Android is an enum value and joins the string as its name,
				// "Android".
				return resUrl + "/" + UnityEngine.RuntimePlatform.Android + "/";
		}

		private void OnFinish ()
		{
				// Bind loaded bundles right away...
				if (binder != null) {
						// The binder receives the whole dictionary; without a binder, the bundles
						// stay only in this loader.
						binder.SetBundleResource (assetBundleDic);
				}
				PritevioPlatform.GetLocalizeManager().SetXML();
				// Callback ...
				if (onFinish != null) {
						// onFinish fires before the final 100 progress report.
						onFinish ();
				}
				if (onProgress != null) {
						onProgress (100);
				}
		}

		/**
		 * Callback after resource downloaded.
		 */
		public delegate void Callback ();

		/// <summary>
		/// Whole-percent progress from 0 to 100.
		/// </summary>
		public delegate void OnProgress (int per);
}
