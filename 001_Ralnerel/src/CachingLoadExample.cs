/*
 * At start, waits for Unity's caching system to be ready. It then takes the asset bundle from the
 * cache when the cached version matches, or downloads and caches it otherwise. Finally it loads
 * the episode intro scene. A download error ends the coroutine with an exception, before any scene
 * load.
 */
using UnityEngine;
using System.Collections;
 
public class CachingLoadExample : MonoBehaviour
{
    public string BundleURL = "http://bundles.example/AssetBundles/episode123_intro_iPhone.unity3d";
    /// <summary>
    /// Changing this number makes LoadFromCacheOrDownload skip the cached copy for this URL and
    /// download again.
    /// </summary>
    public int version = 1;

    void Start ()
    {
        // Starts the download(This will only occur if the file is not in the cache)
        StartCoroutine (DownloadAndCache ());
    }

    IEnumerator DownloadAndCache ()
    {
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;
 
        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using(WWW www = WWW.LoadFromCacheOrDownload (BundleURL, version))
        {
            yield return www;
            if (www.error != null)
                throw new System.Exception("WWW download had an error:" + www.error);
            AssetBundle bundle = www.assetBundle;

			Application.LoadLevel("episode123_intro");
        } // memory is freed from the web stream (www.Dispose() gets called implicitly)
    }
}
