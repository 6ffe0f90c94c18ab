/*
 * Downloads, caches and releases episode asset bundles, then opens the episode scene through the
 * inherited play logic. DownLoadAssetBundle turns a step ID into a bundle and scene name,
 * CheckAssetBundle builds the URL, and the DownloadAndCache coroutine either fetches the bundle
 * through DownloadCorotuine or reuses the cached copy. PlayerPrefs keys "DownloadAssetBundle" plus
 * a step ID record finished downloads, and cachedTable tracks steps loaded this session. The
 * shared www field and bCancelDownload flag tie the coroutines to CancelDownload. Progress goes
 * out through OnDownLoadProgressEvent, and a cancel or error sends the app back to the main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 에피소드 패키지 관련 전체 담당
/// 에피소드 패키지 다운로드, 에피소드 신 붙히기
/// </summary>
public class EpisodeDownloadController : EpisodePlayController
{
    public delegate void DelegateDownLoadProgress(float pProgressValue);
    public event DelegateDownLoadProgress OnDownLoadProgressEvent;

    string BundleName;
    string categoryName;
    string url;
    /// <summary>
    /// Only ever 0 here, so cache checks and cache loads for a URL use version 0.
    /// </summary>
    int version;

    protected float progress;
    float progressCheck;

    bool bCashed;
    bool bCancelDownload;

    WWW www;

    long bundleSize = 50L;
    /// <summary>
    /// Keys are step IDs whose bundle was loaded this session; ReleaseDownloadedResource unloads
    /// and clears them all.
    /// </summary>
    Dictionary<string, int> cachedTable = new Dictionary<string, int>();
    /// <summary>
    /// 에피소드 다운로드를 취소할 수 있도록 하는 코루틴.
    /// 에셋번들의 다운로드 여부를 확인하는 코루틴을 종료시켜 버림. 
    /// </summary>
    public void CancelDownload(string stepId)
    {
        StopCoroutine("DownloadCorotuine");
        OnDownLoadProgressEvent = null;
        // The running download loop returns to the main scene when it sees this flag, and
        // DownloadAndCache then skips its success path; the step's download record is reset to 0.
        this.bCancelDownload = true;
        SetDownLoadDataPlayerPrefs(stepId, 0);
    }

    /// <summary>
    /// Called before each new download so an earlier request, cancel or cache flag does not carry
    /// over into it.
    /// </summary>
    protected void SetupDownLoadMemberValue()
    {
        www = null;
        this.bCancelDownload = false;
        this.bCashed = false;
        this.version = 0;
        this.progressCheck = 0;
    }

    /****
     * 다운로드 되었던 에셋번들 해제. 
     */
    public void ReleaseDownloadedResource()
    {

        foreach (KeyValuePair<string, int> item in cachedTable)
        {
            AssetBundleManager.Unload(item.Key, 0, true);
        }
        cachedTable.Clear();
    }

    public bool GetDownLoadDataPlayerPrefs(string stepId)
    {
        // A step counts as downloaded only when its record is non-zero and its bundle URL is in
        // Unity's cache at the current version; if either is missing this returns false.
        if (PlayerPrefs.GetInt("DownloadAssetBundle" + stepId, 0) == 0 || !Caching.IsVersionCached(SetupCachingUrl(stepId), version))
        {
            return false;
        }
        return true;
    }

    void DeleteDownLoadDataPlayerPrefs(string stepId)
    {
        //다운로드 기록이 있는경우에, 리셋을 시킨다. 비정상적인 다운로드에 대한 리셋.
        Debug.Log("DeleteDownLoadDataPlayerPrefs : " + stepId);
        if (PlayerPrefs.GetInt("DownloadAssetBundle" + stepId, 0) != 0)
        {
            // Clearing covers the record, the step's stored files, its session entry and its
            // loaded bundle.
            PlayerPrefs.SetInt("DownloadAssetBundle" + stepId, 0);
            IOUtil.DeleteResource(stepId);
            cachedTable.Remove(stepId);

            AssetBundleManager.Unload(stepId, 0, true);
        }
        //다운로드 기록이 없는경우에, 강제 로그아웃시킴. 
        else
        {
            PDebug.Log("잘못된 접근, 다운로드 기록이 없는 stepId : " + stepId + " 를 삭제 시도, 강제 로그아웃");
            PritevioPlatform.GetAccountManager().LogoutAccount();
        }
    }

    void SetDownLoadDataPlayerPrefs(string stepId, int num)
    {
        PlayerPrefs.SetInt("DownloadAssetBundle" + stepId, num);
    }
    public void DeleteEpisodeResource(string mEpid)
    {
        DeleteDownLoadDataPlayerPrefs(mEpid);
    }

    //mStepId -> e1s1, mSceneName -> episode_1s1
    protected void DownLoadAssetBundle(string mStepId, string mSceneName)
    {
        Debug.Log("다운로드 가능 다운로드 체크 시작 : " + mStepId + "/" + mSceneName);
        // Kept in the inherited fields so EpisodeSceneOpen and the Tapjoy logs can use them later.
        this.stepId = mStepId;
        this.epId = mSceneName;
        CheckAssetBundle(ParsingUnitId(mStepId), ParsingSceneName(mSceneName), mStepId);
    }
    /// <summary>
    /// mStepId to mStepIdUnitID , e2s1 -> Unit2s1
    /// </summary>
    /// <param name="mStepId"></param>
    /// <returns></returns>
    string ParsingUnitId(string mStepId)
    {
        string tempStepId = mStepId;

        // Removes every 'e' and prefixes Unit, e.g. e2s1 gives 2s1 and then Unit2s1.
        tempStepId = tempStepId.Replace("e", string.Empty);
        tempStepId = "Unit" + tempStepId;
        return tempStepId;
    }
    /// <summary>
    /// mSceneName to mSceneNameLoad , 1s1 -> episode_1s1
    /// </summary>
    /// <param name="mSceneName"></param>
    /// <returns></returns>
    string ParsingSceneName(string mSceneName)
    {
        string tempLoadSceneName = mSceneName;
        // Names containing epr map to a review scene, e.g. epr3 gives review_e3_chapter0; any
        // other name is prefixed, e.g. 1s1 gives episode_1s1.
        if (mSceneName.Contains("epr"))
        {
            string tempEpr = mSceneName.Replace("epr", string.Empty);
            tempLoadSceneName = "review_e" + tempEpr + "_chapter0";
        }
        else
        {
            tempLoadSceneName = "episode_" + tempLoadSceneName;
        }
        Debug.Log("loadSceneName : " + tempLoadSceneName);

        return tempLoadSceneName;
    }
	string SetupCachingUrl(string mStepId)
	{
		// Builds the same URL as CheckAssetBundle so GetDownLoadDataPlayerPrefs can query the
		// cache for a step; it also overwrites the BundleName field.
		BundleName = ParsingUnitId(mStepId) + "_Android.unity3d";
		return GetAssetbundleURL() + "/" + BundleName;
	}

    void CheckAssetBundle(string mAssetBundleName, string mSceneName, string mStepId)
    {
        // URL and category go into fields because DownloadAndCache and DownloadCorotuine read them
        // there rather than taking them as arguments.
        BundleName = mAssetBundleName + "_Android.unity3d";
        this.bCancelDownload = false;
        categoryName = mAssetBundleName;
        url = GetAssetbundleURL() + "/" + BundleName;

        StartCoroutine(DownloadAndCache(categoryName, mSceneName, mStepId));
    }

    string GetAssetbundleURL()
    {
        return OBBEVOServiceClient.contentBundleUrl;
    }

    IEnumerator DownloadAndCache(string mCategoryName, string mSceneName, string mStepId)
    {

        // Unity's cache can't be queried until Caching.ready, so the coroutine waits one frame at
        // a time.
        while (!Caching.ready)
        {
            yield return null;
        }
        // A non-null www means a download is still running, so a second request only logs and
        // starts nothing.
        if (www == null)
        {
            //다운로드 했다는 기록이 없거나, 캐시에 저장되지 않은경우.. 새로 다운로드 받는 상황.
            if (GetDownLoadDataPlayerPrefs(mStepId) == false || Caching.IsVersionCached(url, version) == false)
            {
                // The record is set to 1 first so DeleteDownLoadDataPlayerPrefs takes its cleanup
                // branch instead of logging out, then set back to 0 so an interrupted download
                // does not count as finished.
                SetDownLoadDataPlayerPrefs(mStepId, 1);
                DeleteDownLoadDataPlayerPrefs(mStepId);
                SetDownLoadDataPlayerPrefs(mStepId, 0);
                // Waits for DownloadCorotuine to end; that coroutine assigns the www field itself.
                yield return StartCoroutine(DownloadCorotuine(www, mStepId, mSceneName));
                
              
               
                // bCancelDownload is set by a user cancel, lost network or a download error alike.
                if (this.bCancelDownload == false)
                {

                    if (cachedTable.ContainsKey(mStepId) == false)
                    {
                        if (www != null)
                        {
                            www.Dispose();
                        }
                        // The finished WWW is disposed and replaced by a cache load of the same
                        // URL and version, and the step goes into cachedTable so this happens once
                        // per session.
                        www = WWW.LoadFromCacheOrDownload(url, version);
                        cachedTable.Add(mStepId, 1);
                        Debug.Log("caching : " + mStepId);
                    }
                   
                    Debug.Log("complete download : " + mStepId);
                    // The record becomes 1 only here, after a completed download; the step is then
                    // added to the saved download list and the scene opens whatever the system
                    // state.
                    SetDownLoadDataPlayerPrefs(mStepId, 1);

                    PritevioPlatform.GetContentResourceController().GetMyDownLoadContent().SetDownLoadStepId(mStepId);
                    EpisodeSceneOpen(mSceneName);

                    // Tapjoy 다운로드 성공 로그 전송.
                    TapjoyLog.DownloadSuccess(this.stepId);
                }//다운로드가 취소되었을 때 다운로드 성공 로그는 호출하지 않고 다운로드 실패 로그만 호출합니다.
                else
                {
                    TapjoyLog.DownloadFail(this.stepId);
                }
            }
            else
            {   
                //다운로드된 것이 확인되어서 
                //현재 상태가 플레이라면..
                Debug.Log("다운로드 패스");

                string systemState = PritevioPlatform.GetContentResourceController().GetSystemState();

                if (cachedTable.ContainsKey(mStepId) == false)
                {
                    // A cached bundle is loaded once per session; this WWW is not stored in www,
                    // so the cleanup below does not dispose it.
                    WWW pWWW = WWW.LoadFromCacheOrDownload(url, version);
                    cachedTable.Add(mStepId, 1);
                }

                // Only "Play" opens the scene for a cached bundle; other states just leave the
                // bundle loaded.
                if (systemState == "Play")
                {
                    EpisodeSceneOpen(mSceneName);
                }
                else
                {
                    Debug.Log("current SystmeState : " + systemState);
                }
            }

			if (this.bCancelDownload == false) {
				Debug.Log ("!bCancelDownload : " + this.bCancelDownload);

				// This category gets its own PlayerPrefs flag after any run that was not
				// cancelled.
				if(categoryName =="level01_category001"){
					PlayerPrefs.SetInt("level01_category001", 1);
				}
			}

            //다운로드가 되었든 됐었든, WWW 할당을 해제시킴. 
            if (www != null)
            {
                // Cleanup runs on success, cancel and the cached path, leaving www null so a new
                // download can start.
                www.Dispose();
            }

			www = null;
			this.OnDownLoadProgressEvent = null;
			this.progressCheck = 0;
			this.bCashed = false;

            Resources.UnloadUnusedAssets();
            Debug.Log("다운로드 www 통신 종료...");
            
        }
        else
        {
            Debug.Log("다운로드 www 통신 진행중...");
        }

        //이전 상태로 돌아감, 씬 파일이 없는 상황이므로 강제 리턴. 
        if (this.bCancelDownload == true)
        {
            // A cancelled run has no scene to open, so the app returns to the main scene unless it
            // is already there.
            if (Application.loadedLevelName != "Obbevo_Main_Scene")
            {
                Application.LoadLevel("Obbevo_Main_Scene");
            }
        }
    }

    IEnumerator DownloadCorotuine(WWW www, string mStepId, string mSceneName)
    {
        UserLog.RecordEpisodeDownloadCount();
        //Tapjoy 다운로드 시작 로그 통신 코드.
        TapjoyLog.DownloadStart(mStepId);
		progressCheck = 0;
		
		// Assigns both the parameter and the shared field, so DownloadAndCache also sees the live
		// request.
		this.www = www = WWW.LoadFromCacheOrDownload(url, version);
		
		Debug.Log ("DownloadAndCache : " + mSceneName);
        GASendLog.SendScreen("ep_download", mSceneName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.download_start, string.Empty, mStepId, string.Empty, string.Empty, string.Empty, string.Empty, false);

		while (www.isDone == false) {           
            // Lost network access counts as a cancel and is acted on by the check below in the
            // same frame.
            if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == false)
            {
                Debug.Log("bCancelDownload : " + bCancelDownload);
                bCancelDownload = true;
            }

            progress = www.progress;

			if(OnDownLoadProgressEvent !=null){
				OnDownLoadProgressEvent(progress);
			}

			if(bCancelDownload){
				Application.LoadLevel("Obbevo_Main_Scene");
				yield break;
			}
			//에러가 나면 코루틴 탈출.
			if (string.IsNullOrEmpty(www.error) == false)
			{
			    Debug.Log("error download : " + mStepId + " / " + mSceneName + " / " + www.error);
				bCancelDownload = true;

				Application.LoadLevel("Obbevo_Main_Scene");
				yield break;
			}

			yield return null;
		}

		// Catches an error reported once isDone is already true, since the loop exits before it
		// can check.
		if (www.error != null)
		{
			bCancelDownload = true;
			Application.LoadLevel("Obbevo_Main_Scene");
			yield break;
		}

if (www.isDone && www.error == null){
	GASendLog.SendEvent(GATYPE.EVENT.LABEL.download_completed, string.Empty, mStepId, string.Empty, string.Empty, string.Empty, string.Empty, false);
	// The loaded bundle is registered under the step ID, which ReleaseDownloadedResource and
	// DeleteDownLoadDataPlayerPrefs later unload.
	AssetBundleManager.addAssetBundle(mStepId, 0, www.assetBundle);
}

    }
}
