/*
 * Holds the controllers found on this object or its children at Awake and hands them out through
 * getters. It also keeps the current episode id and the last scene state. When the preview alarm
 * fires, PreviewPalyEndPopup pauses the app and shows a purchase or promotion popup. That popup's
 * button stores AppPreviewEnd as the scene state, resumes the app and loads the main scene. The
 * landing and data-refresh methods rebuild the recommended episodes first and then broadcast
 * change messages, so listening views refresh from the updated data.
 */
using UnityEngine;

public class AppManager : MonoBehaviour {

	/// <summary>
	/// This field is public, so it is serialized on the component. GetLastAppSceneState reads it
	/// and SetCurrentAppSceneState overwrites it, for example with AppPreviewEnd from the preview
	/// popup's button.
	/// </summary>
	public AppSceneState appSceneState;
    private LocalSessionController localSessionController;
    private ActionLogController actionLogController;
    private EncryptionSolveController encryptionSolveController;
    private PlatformDateTime platformDateTime;
    /// <summary>
    /// This is a plain class created by the field initializer, not a component looked up in Awake,
    /// so it exists before Awake runs.
    /// </summary>
    private AppPushController appPushController = new AppPushController();
    private ObbevoPreference obbevoPreference;

    private string epId;

    void Awake()
    {
        // A logout broadcast clears the stored episode id. Each lookup below searches this object
        // and its children; a controller that is not found leaves its field null, and the matching
        // getter returns that null.
        Messenger.AddListener("OnLogout", LogoutPritevioPlatformDefaultValue);
        localSessionController = GetComponentInChildren<LocalSessionController>();
        actionLogController = GetComponentInChildren<ActionLogController>();
		encryptionSolveController = GetComponentInChildren<EncryptionSolveController> ();
        platformDateTime = GetComponentInChildren<PlatformDateTime>();
        obbevoPreference = GetComponentInChildren<ObbevoPreference>();
    }

    public void SetEpId(string pEpId)
    {
        epId = pEpId;
    }
    public string GetEpId()
    {
        return epId;
    }

    private void LogoutPritevioPlatformDefaultValue()
    {
        // The id is set to empty rather than null, so callers that read it after logout get an
        // empty string.
        epId = string.Empty;
    }
    public AppPushController GetAppPushController()
    {
        return appPushController;
    }
    public AppSceneState GetLastAppSceneState()
    {
        return appSceneState;
    }
    public ObbevoPreference GetObbevoPreference()
    {
        return obbevoPreference;
    }
    public PlatformDateTime GetPlatformDateTime()
    {
        return platformDateTime;
    }
    public void SetCurrentAppSceneState(AppSceneState currentSceneState)
    {
        appSceneState = currentSceneState;
    }

    public LocalSessionController GetLocalSessionController()
    {
        return localSessionController;
    }
    public ActionLogController GetActionLogController()
    {
        return actionLogController;
    }
    public EncryptionSolveController GetEncryptionSolveController()
    {
        return encryptionSolveController;
    }
    public void AppVersionCheck(BaseApiRequest.delegateCallBackEvent ResultFunc)
    {
        var appVersionCheckReq = new ApiRequestVersionCheck(ResultFunc);
        // ResultFunc is handed to the request object rather than called here, so the result is
        // handled wherever that request invokes it.
        PritevioPlatform.PostRequest(appVersionCheckReq);
    }
    // 오늘 하루 감상하기 제한 팝업 
    public void PreviewPalyEndPopup()
    {
        // Freezes time, audio and tweens and stops the stopwatch interval update. It then removes
        // the preview alarm that points back at this method, so the alarm cannot fire again while
        // the popup is open; AppPause.Resume in the button handler undoes the pause.
        AppPause.Pause();
        PritevioPlatform.GetStopWatchTimer().StopIntervalUpdate();
        PritevioPlatform.GetStopWatchTimer().RemoveAlarm(OBBEVOServiceClient.previewPlayLimitTime, PritevioPlatform.GetAppManager().PreviewPalyEndPopup);
        // Both the logged-in branch and the no-promotion branch show the same localized alert.
        // Only a user with no login record for whom PromotionEvent is true gets the promotion
        // popup. Every path ends in PreviewPlayEndPopupPurchaseButton.
        if(PritevioPlatform.GetAccountManager().IsCheckLoginRecord())
        {
            string msg = "Pop_ep_notpaid2_msg1";
            string genie = "Pop_ep_notpaid2_msg2";
            string genieBtnTxt = "Btn_gotohome";
            
            string msg_loc = PritevioPlatform.GetLocalizeManager().ReturnId(msg);
            string genie_loc = PritevioPlatform.GetLocalizeManager().ReturnId(genie);
            string genieBtnTxt_loc = PritevioPlatform.GetLocalizeManager().ReturnId(genieBtnTxt);
            
            AlertPopup Alert = AlertPopupController.GetAlertPopup();
            
            // The button callback is the only code wired to this popup that calls AppPause.Resume,
            // so the app stays paused until that callback runs.
            Alert.PreventEasyClose();
            Alert.Show(msg_loc, genie_loc, genieBtnTxt_loc, PreviewPlayEndPopupPurchaseButton);
        }
        else
        {
            if(PritevioPlatform.GetAccountManager().PromotionEvent())
            {
                // The promotion popup is an existing object kept by the quick popup manager; it is
                // activated before its component is fetched and shown.
                GameObject popupObj = PritevioPlatform.GetQuickPopupManager().PopupPromoObj ;
                popupObj.SetActive(true);
                PopupPromo popup = popupObj.GetComponent<PopupPromo>();
                popup.PopupShow(PreviewPlayEndPopupPurchaseButton);
                
            }
            else
            {
                string msg = "Pop_ep_notpaid2_msg1";
                string genie = "Pop_ep_notpaid2_msg2";
                string genieBtnTxt = "Btn_gotohome";
                
                string msg_loc = PritevioPlatform.GetLocalizeManager().ReturnId(msg);
                string genie_loc = PritevioPlatform.GetLocalizeManager().ReturnId(genie);
                string genieBtnTxt_loc = PritevioPlatform.GetLocalizeManager().ReturnId(genieBtnTxt);
                
                AlertPopup Alert = AlertPopupController.GetAlertPopup();
                
                Alert.PreventEasyClose();
                Alert.Show(msg_loc, genie_loc, genieBtnTxt_loc, PreviewPlayEndPopupPurchaseButton);
            }
        }
    }

    // 홈으로 가기 
    void GotoHome()
    {
        // Time.timeScale is global and stays set across scene loads, so it is restored before
        // leaving; otherwise the main scene would start frozen.
        AppPause.Resume();
        Application.LoadLevel("Obbevo_Main_Scene");

    }
    // 구매하기 버튼 
    void PreviewPlayEndPopupPurchaseButton()
    {
        // The state is stored before the scene load, so it is already set when the main scene
        // reads GetLastAppSceneState.
        PritevioPlatform.GetAppManager().SetCurrentAppSceneState( AppSceneState.AppPreviewEnd);
        AppPause.Resume();
        Application.LoadLevel("Obbevo_Main_Scene");
    }

    public bool IsPlatformScene()
    {
        // Compares the loaded scene's name exactly. The page modal controller uses this result to
        // decide whether to animate.
        if(Application.loadedLevelName == "Obbevo_Main_Scene")
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void PlatformMainSceneLandingEnd()
    {
        PDebug.Log("PlatformMainSceneLandingEnd");
        // 추천에피소드 업데이트
        PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().SetupRecommendPlayEpisode();

        // The broadcast name is also recorded in SystemGlobal.mainBroadcast, so code that reads
        // the field later can see that landing has ended. Because the recommended episodes were
        // rebuilt just above, listeners see the updated list.
        SystemGlobal.mainBroadcast = "ONMainsceneLandingEnd" ;
        Messenger.Broadcast("ONMainsceneLandingEnd");
        Messenger.Broadcast("OnChangePointValue");
        Messenger.Broadcast("OnChangeShopValue");
    }

    public void PgeMaintainPlatformDataEnd()
    {
        // 추천에피소드 업데이트
        PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().SetupRecommendPlayEpisode();
        Messenger.Broadcast("OnProfileSelectedChange"); // 양말캐치(이벤트 페이지) 갔다오면 업데이트 안되는 현상 수정
        Messenger.Broadcast("OnChangePointValue");
        Messenger.Broadcast("OnChangeShopValue");
        
       // Runs after the broadcasts, so every listener has refreshed before the flow controller
       // moves on to endAllFlow.
       PritevioPlatform.GetFlowController().NextFlow(FlowName.endAllFlow);
    }
}
