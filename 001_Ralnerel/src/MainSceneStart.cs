using System;
using System.Collections;
using UnityEngine;
using Ralnerel;
public class MainSceneStart : MonoBehaviour
{
    public void MainScene()
    {
        PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().SetIsFlowClearEp(true);
        Messenger.Broadcast("OnShowMain");
        PritevioPlatform.GetAppManager().SetCurrentAppSceneState(AppSceneState.Main);
        if (SystemGlobal.offlineMode == true)
        {
            PritevioPlatform.ApiRequestController.InstantiateOfflineController();
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkPritevioServiceLimitPopup();
        }
        PritevioPlatform.GetAppManager().GetLocalSessionController().CheckLocalSession();
        CutSceneManager.Initialization();
        PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().InitializationRecommendData();
        SystemGlobal.firstMainLanding = false;
        PritevioPlatform.GetFlowController().NextFlow(FlowName.endAllFlow);
        PritevioPlatform.BuyManager.BuyHistoryController.SetSubscriptionData();
    }

    private void Awake()
    {

        Resources.UnloadUnusedAssets();
        GC.Collect();
        PritevioPlatform.GetContentResourceController().ReleaseDownloadedResource();

        TapjoyLog.PageView("Main Scene");

        if (SystemGlobal.firstMainLanding)
        {
            TapjoyLog.ServiceFlow("Main Scene", string.Empty);
        }

        ObbevoSoundPlayer.StartPlayBGM();
        if (CheckVesion())
        {
            return;
        }

        if (PritevioPlatform.GetContentResourceController().iMenuObj.activeInHierarchy)
            PritevioPlatform.GetContentResourceController().iMenuObj.SetActive(false);
        PritevioPlatform.GetStopWatchTimer().StopIntervalUpdate();

        StartCoroutine("WaitAwake");

        PritevioPlatform.BuyManager.BuyHistoryController.SetSubscriptionData();
    }

    private IEnumerator WaitAwake()
    {
        yield return null;
        PritevioPlatform.GetFlowController().NextFlow(FlowName.playHistory_offLine);
    }

    private void Start()
    {
        PritevioPlatform.GetStopWatchTimer().StopIntervalUpdate();
        PritevioPlatform.GetStopWatchTimer().RemoveAlarm(OBBEVOServiceClient.previewPlayLimitTime, PritevioPlatform.GetAppManager().PreviewPalyEndPopup);
    }

    void OnDestroy()
    {
        PritevioPlatform.GetPopupManager().GetPopupPageController().ClearStack();
        PageModalController.Clear();
    }

    private bool CheckVesion()
    {
        if ("2.6.3".Trim() != OBBEVOServiceClient.latestVersion && OBBEVOServiceClient.forceUpdate == true)
        {
            AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
            alertPopup.PreventEasyClose();
            alertPopup.Show(PritevioPlatform.GetLocalizeManager().ReturnId("alert_major_update"), PritevioPlatform.GetLocalizeManager().ReturnId("btn_update"), UpdateApp);
            return true;
        }
        return false;
    }

    private void UpdateApp()
    {
#if UNITY_ANDROID
        string appId = "com.lanritia.dla.english";
        RalnerelApplicationContext.GetConext().native.api.OpenAppStore(appId);
        RalnerelApplicationContext.AppQuit();
#endif
#if UNITY_IPHONE
        string appId = "YOUR_APP_STORE_ID";
        RalnerelApplicationContext.GetConext().native.api.OpenAppStore(appId);
        RalnerelApplicationContext.AppQuit();
#endif
    }
}
