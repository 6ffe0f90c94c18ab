/*
 * Drives the splash scene from launch to the next flow. Start records launch logs and fetches a
 * remote service-status XML. A disabled status shows a popup that quits the app; otherwise the
 * patch loader's default assets are requested. InitiateSplashUI builds a skin and plays its
 * animation, then a FontManager prepares fonts and asset patching runs, both feeding one progress
 * bar. The next flow starts only when patchComplete and initPritevioPlatform are both set, in
 * either order.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class OBBEVOSplashSceneMain : MonoBehaviour
{
    private bool initPritevioPlatform;

	private bool patchComplete = false;
	private bool tableListenerAdded = false;

    /// <summary>
    /// resCount is the number of download phases sharing the bar, and resIndex is the phase now
    /// running; ProgressStart resets them to 1 and 0.
    /// </summary>
    private int resCount = 1;
    private int resIndex;
    private bool isFontCached = true;

	private PatchBundleResourceLoader loader;

	public SplashAnimationController splashAnimationController;
	public UIProgressBar progressFill;
	public UILabel progressRate;

	public Transform splashSceneUIParent;

    private void Init()
    {
        FBLog.AppEvent("ActivatedApp");
        UserLog.RecordFirstAppExecuteDate();
        UserLog.RecordExecuteCount();
        Linker.Reset();

		SystemGlobal.preLoadSceneName = "OBBEVO_SplashScene";

		loader = GetComponent<PatchBundleResourceLoader>();
    }

    private void Start()
    {
        Init();
		TapjoyLog.onConnected = OnTapjoyConnected;
		CheckServiceStatus();
    }

	private void OnTapjoyConnected()
	{
		TapjoyLog.ServiceFlow("Splash Scene");
	}

    private void CheckServiceStatus()
    {
        HTTPXMLDataLoader loader = new HTTPXMLDataLoader();
        string url = "http://cdn.learnapp.example/obbevo/data/obbevo_service_status.xml";
        loader.Load(this, url, OnAppStatusDataLoadComplete);
    }

    private void OnAppStatusDataLoadComplete(HTTPXMLDataLoaderResult res)
    {
        // A failed request, or XML without a service_status node, falls through to the
        // default-asset load below, so only an explicit enable of false blocks the app. bool.Parse
        // accepts only true or false, ignoring case; any other text throws.
        if (res.complete)
        {
			XmlNode serviceStatusNode = null;

			serviceStatusNode = res.xml.SelectSingleNode("data/service_status");

            if (serviceStatusNode != null)
            {
                bool enable = bool.Parse(serviceStatusNode.Attributes.GetNamedItem("enable").Value);

                if (enable == false)
                {
                    string lang = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
                    string sMessage = string.Empty;
					// The message comes from a child element named after the current language,
					// with built-in English text when that element is missing.
					XmlNode node = res.xml.SelectSingleNode("data/service_status/msg/" + lang);
					if(node != null)
						sMessage = node.InnerText;
					else
					{
						sMessage = "We are now under the scheduled checkup. We’ll be right back soon.";
					}

                    AlertPopup ap = AlertPopupController.GetAlertPopup();
                    ap.PreventEasyClose();

                    ap.Show(sMessage, "Okay", () =>
                    {
                        Ralnerel.RalnerelApplicationContext.AppQuit();
                        return;
                    });

                    // Returning here skips the asset load, so the popup's quit is the only way
                    // forward.
                    return;
                }
            }
        }

		if(loader == null)
		{
			loader = GetComponent<PatchBundleResourceLoader>();
		}
		loader.LoadDefaultAsset();
    }

	public void StartAppVersionCheck()
	{
		PDebug.LogError("StartAppVersionCheck");
		TapjoyLog.ServiceFlow("Version Check Start");
		PritevioPlatform.GetAppManager().AppVersionCheck(AppVersionCheckResultData);
	}

    private void OnDestroy()
    {
        if (tableListenerAdded)
        {
            Messenger.RemoveListener("OnTableDataPrepared", OnPritevioPlatformInitComplete);
        }
    }

    private void AppVersionCheckResultData(ApiResultData aRd)
    {
		TapjoyLog.ServiceFlow("Version Check Finish");

        OBBEVOServiceClient.GetService().LoadXml(this);
    } 

    public void InitiateSplashUI()
    {
		GameObject o = null;
		// The server-chosen skin prefab is used only when it is active and found under Resources;
		// otherwise the default skin is loaded.
		if(OBBEVOServiceClient.splashSkinInfo.GetActivity()) {
			Object sp = Resources.Load("Prefabs/Skin/" + OBBEVOServiceClient.splashSkinInfo.id);
			if(sp != null) {
				o = Instantiate(sp) as GameObject;
			}
		}

		if(o == null) {
			o =  Instantiate(Resources.Load("Prefabs/Skin/SplashSkin_default")) as GameObject;
		}

		o.transform.parent = splashSceneUIParent;
		o.transform.localPosition = Vector3.zero;
		o.transform.localScale = Vector3.one;

		
		// The skin must contain a SplashAnimationController; its progress widgets replace the
		// inspector ones that OnDownloadProgress writes to.
		splashAnimationController = o.transform.GetComponentInChildren<SplashAnimationController>();
		progressFill = splashAnimationController.progressFill;
		progressRate = splashAnimationController.progressRate;

        StartCoroutine(StartSplashAnimation());
    }
	
	
	bool CheckPlayableVesion ()
	{
		// Play is allowed when the trimmed build version equals the server's latest version, or
		// when the server does not force updates; otherwise the popup button runs UpdateApp.
		if (OBBEVOBuild.VERSION.Trim() == OBBEVOServiceClient.latestVersion || 
		    OBBEVOServiceClient.forceUpdate == false)
			return true;
		
		AlertPopup ap = AlertPopupController.GetAlertPopup ();
		
		ap.PreventEasyClose ();
		ap.Show (PritevioPlatform.GetLocalizeManager ().ReturnId ("alert_major_update"), PritevioPlatform.GetLocalizeManager ().ReturnId ("btn_update"), UpdateApp);

		return false;
	}
	
	void UpdateApp ()
	{
		string storeUrl = "com.sampleco.dla.english";
		Ralnerel.RalnerelApplicationContext.GetConext().native.api.OpenAppStore(storeUrl);
		Application.Quit();	
	}

	/// <summary>
	/// Each stage runs only if the skin provides its parts, and a missing part skips both that
	/// animation and its wait. With every part present, progress starts after about 2.12 seconds.
	/// </summary>
	IEnumerator StartSplashAnimation()
	{
		yield return new WaitForSeconds (0.1f);

		if(splashAnimationController.splashBg != null) {
			splashAnimationController.StartBGAnimation();

			yield return new WaitForSeconds(0.5f);
		}

		if(splashAnimationController.pritevio != null && splashAnimationController.boots!=null){			
			splashAnimationController.StartCharacterAnimation();

			yield return new WaitForSeconds(0.4f);
		}

		if(splashAnimationController.logoTex != null && splashAnimationController.actionArray != null) {
			splashAnimationController.StartLogoShowAnimation();

			yield return new WaitForSeconds(1.12f);
			
		}

		
		ProgressStart ();
		GASendLog.SendScreen("splash_pritevio");
	}

    private void ProgressStart()
    {
        resIndex = 0;
        resCount = 1;
        GameObject o = new GameObject("FontManager");
        FontManager fm = o.AddComponent<FontManager>();
		fm.setProgressVersionCached = SetProgressVersionCached;
		fm.onProgress = OnDownloadProgress;
		fm.onFinish = Patch;
		fm.Init();
    }

    /// <summary>
    /// Runs as FontManager's onFinish. When fonts were not cached, resIndex moves to 1, so patch
    /// progress fills the second half of the bar.
    /// </summary>
    private void Patch()
    {
        // if font file does not cached then increase the resIndex value: for asset bundle
        if(isFontCached == false)
        {
            resIndex++;
        }

		TapjoyLog.ServiceFlow("Patch Start");

		loader.onFinish = OnPatchFinish;
        loader.onProgress = OnDownloadProgress;
        loader.Load();
    }

    private void GotoNextScene()
    {
        PritevioPlatform.GetFlowController().NextFlow(FlowName.defaultName);
    }

    private void OnPritevioPlatformInitComplete()
    {
        initPritevioPlatform = true;

        if (patchComplete)
        {
            GotoNextScene();
        }
    }

    private void OnPatchFinish()
    {
		TapjoyLog.ServiceFlow("Patch Finish");
        // The listener is registered before Parsing starts, so it is in place for any
        // OnTableDataPrepared message that follows; tableListenerAdded lets OnDestroy remove it.
        Messenger.AddListener("OnTableDataPrepared", OnPritevioPlatformInitComplete);
        tableListenerAdded = true;
        PritevioPlatform.GetTableData().Parsing();

		// A failed version check returns before patchComplete is set, so the scene does not
		// advance.
		if(CheckPlayableVesion() == false)
			return;
		
        patchComplete = true;
        
		if (initPritevioPlatform)
        {
            GotoNextScene();
        }
    }

    // set the resCount value.
    private void SetProgressVersionCached(bool isCached)
    {
        isFontCached = isCached;

        if (isCached == false)
        {
            resCount++;
        }
    }

    /// <summary>
    /// Maps a 0–100 phase percentage onto the whole bar. With resCount 2, the font phase at 50
    /// gives 0.25 and the patch phase (resIndex 1) at 50 gives 0.75. The clamp to 1 comes after
    /// progressFill is set, so it limits only the label.
    /// </summary>
    private void OnDownloadProgress(int progress)
    {
        float progressValue = (progress / 100f) * (1f / resCount) + (1f / resCount) * resIndex;
    
		progressFill.value = progressValue;

        if (progressValue > 1)
            progressValue = 1f;

        progressRate.text = (int)(progressValue * 100) + "%";
    }
}
