/*
 * Shows one on-screen button that downloads an episode bundle, or takes it from the cache, and
 * then loads the episode's intro scene. DownloadAndCache waits for the cache system and fetches
 * version 1 of the bundle. It keeps the loaded AssetBundle and records the scene name in
 * World.loadedLevelName before loading the scene.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Controller_StartDLC : MonoBehaviour
{
    private string BundleBaseURL;
    private string BundleName;
    private WWW tempWWW;
    private AssetBundle myLoadedAssetBundle;

    public Controller_StartDLC()
    {
        BundleBaseURL = "https://bundles.example/AssetBundles/";
    }

    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(200f, 300f, 200f, 100f), "Lv1 EP.23 Beach"))
        {
            StartCoroutine(DownloadAndCache(0x7b));
        }
    }

    public virtual bool CheckBundleCacheStatus(string url)
    {
        // Asks about version 1, the same version DownloadAndCache requests.
        return Caching.IsVersionCached(url, 1);
    }

    public virtual IEnumerator DownloadAndCache(int episodeIndex)
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        // Only the index the button passes is handled; any other index does nothing.
        if (episodeIndex == 0x7b)
        {
            BundleName = "episode123_iPhone.unity3d";
            tempWWW = WWW.LoadFromCacheOrDownload(RuntimeServices.op_Addition(BundleBaseURL, BundleName), 1);
            yield return tempWWW;
            // On a failed download the error is logged and no scene loads.
            if (!string.IsNullOrEmpty(tempWWW.error))
            {
                Debug.Log(tempWWW.error);
                tempWWW.Dispose();
                tempWWW = null;
            }
            else
            {
                myLoadedAssetBundle = tempWWW.assetBundle;
                tempWWW.Dispose();
                tempWWW = null;
                World.loadedLevelName = "episode123_intro";
                Application.LoadLevel("episode123_intro");
            }
        }
    }
}
