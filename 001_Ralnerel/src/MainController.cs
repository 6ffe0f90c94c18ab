/*
 * Runs the main screen: tab selection, switching between level pages and the episode list, a
 * chained recommendation animation, and buying and starting episodes. Messenger events registered
 * in Awake and removed in OnDestroy trigger the reset, refresh, opening animation and recommend
 * steps. ContentsRecommend is a state machine keyed on SystemGlobal.mainBroadcast, and some of its
 * states advance by broadcasting the same event again. Play requests check level permission, then
 * per-episode permission, then buy the missing episodes with points. The purchase callbacks
 * request permissions again, rebuild permissionEpList and noPermissionEpList, and open the
 * download popup after 1.1 s. Those lists, scData, episodeID, episodeObj, resultCount and useCost
 * are shared by the asynchronous callbacks and are overwritten by each new request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainController : MonoBehaviour {
	public TapController	tapController;
	public LevelViewController levelViewController;

	/// <summary>
	/// Selected tab index. The screen names logged in SelectTap map 0 to all levels, 1 to 4 to
	/// levels, and 5 to the user's own episodes.
	/// </summary>
	private	int	nSelectTap;
	private int nOldSelectTap;
	
	private bool isShowReady;

	public PopupViewController popupViewController;
	
	public float dragDelayTime = 0.0f;

	public CategoryAction		scrollActionObj;

	/// <summary>
	/// Number of purchase callbacks still expected in the all-play flow. ResultAllEp counts it
	/// down.
	/// </summary>
	private int resultCount;
	private GameObject episodeObj;
	/// <summary>
	/// Points spent, passed to the heart animation once permissions are refreshed.
	/// </summary>
	private int useCost;

	public int GetSelectTap()
	{
		return nSelectTap;
	}

	void Awake()
	{
		Messenger.AddListener("ONMainsceneLandingEnd", ResetView);
		Messenger.AddListener("OnProfileSelectedChange", RefreshView);
		Messenger.AddListener("ON_MainScene_Openning", ShowViewAction);

		Messenger.AddListener("ON_MainScene_Recommend", ContentsRecommend);

		// Init returns to tab 0, then ShowActionReady holds the level view in its pre-opening
		// state until ON_MainScene_Openning calls ShowViewAction.
		Init();

		ShowActionReady();
	}

	private void Start()
	{
		PageModalController.OnOpenedModal += OnOpenedPageModal;
		PageModalController.OnClosedModal += OnClosedPageModal;

		ObbevoSoundPlayer.StartPlayBGM ();

		PlatformUiCamera.Instance.GetComponent<TouchEffect>().TouchEnable();
	}

	private void OnOpenedPageModal()
	{
		HideMainViewAnimation();
	}

	private void OnClosedPageModal()
	{
		// Only the last modal to close brings the main view back and refreshes it. Nested modals
		// keep it hidden.
		if( PageModalController.GetTask().GetOpenModalCount() == 0 )
		{
			ShowMainViewAnimation();
			RefreshView();
		}
	}

	void OnDisable()
	{
		TextureConverter.UnloadUnusedAssets ();
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("ONMainsceneLandingEnd", ResetView );	
		Messenger.RemoveListener("OnProfileSelectedChange", RefreshView );	
		Messenger.RemoveListener("ON_MainScene_Openning", ShowViewAction );

		Messenger.RemoveListener("ON_MainScene_Recommend", ContentsRecommend);

		PageModalController.OnOpenedModal -= OnOpenedPageModal;
		PageModalController.OnClosedModal -= OnClosedPageModal;

		ObbevoSoundPlayer.StopBgm ();

		// The camera instance may already be gone while the scene is torn down.
		if( PlatformUiCamera.Instance != null )
			PlatformUiCamera.Instance.GetComponent<TouchEffect>().TouchDisable();
	}
	
	public void ShowActionReady()
	{
		isShowReady = true;
		levelViewController.ShowActionReady();
	}
	
	public void ShowViewAction()
	{	
		isShowReady = false;
		levelViewController.ShowAction();
	}
	
	public void DragAction(string stepID, bool isRecommend, float delay = 0.0f)
	{
		levelViewController.DragAction(stepID, isRecommend , delay);
	}

	/// <summary>
	/// Each call handles one phase, chosen by SystemGlobal.mainBroadcast, and sets the next phase
	/// before acting. A full run goes Complete_Scroll, Complete_Effect, Recommend_Scroll,
	/// Recommend_Effect, Finish, None. Any value not listed matches no case, so the method does
	/// nothing.
	/// </summary>
	public void ContentsRecommend()
	{
		RecommendData data = PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().GetRecommendData ();
		string recommendStepId = string.Empty;
		
		switch (SystemGlobal.mainBroadcast) {
		case "ON_MainScene_Complete_Scroll":
			// When some episodes were cleared, the view scrolls to the step of the first one.
			// Otherwise the completion phase is skipped and the event is broadcast again to enter
			// the recommend scroll phase.
			if(data.clearEpIdList.Count > 0)
			{
				SystemGlobal.mainBroadcast = "ON_MainScene_Complete_Effect";
				recommendStepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(data.clearEpIdList[0]);
				
				levelViewController.DragAction(recommendStepId, false, dragDelayTime);
			}
			else
			{
				SystemGlobal.mainBroadcast = "ON_MainScene_Recommend_Scroll";
				
				Messenger.Broadcast("ON_MainScene_Recommend");
			}		
			break;
			
		case "ON_MainScene_Complete_Effect":
			SystemGlobal.mainBroadcast = "ON_MainScene_Recommend_Scroll";
			recommendStepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(data.clearEpIdList[0]);
			
			// The completion effect depends on the recommendation type. Start, all-pass and
			// unknown types have no effect and move straight on by broadcasting again.
			switch(data.recommendType)
			{
			case RecommendType.defaultStartType:
			case RecommendType.episodeAllPass:
				Messenger.Broadcast("ON_MainScene_Recommend");
				break;

			case RecommendType.stepType:
				levelViewController.StepCompleteAction();
				break;
			
			case RecommendType.episodeDetailType:
				levelViewController.EpCompleteAction(recommendStepId);
				break;
			default:
				Messenger.Broadcast("ON_MainScene_Recommend");
				break;
			}
			break;
			
		case "ON_MainScene_Recommend_Scroll":
			if (data != null) {
				Debug.Log (data.recommendStepId);
			}

			// A null step id jumps to Finish. An empty id or the episode-detail type skips the
			// drag but still moves to the effect phase through a broadcast.
			if(data.recommendStepId != null)
			{
				if(data.recommendType != RecommendType.episodeDetailType && data.recommendStepId.Length > 0)
				{
					SystemGlobal.mainBroadcast = "ON_MainScene_Recommend_Effect";
					levelViewController.DragAction(data.recommendStepId, true, dragDelayTime);
				}
				else
				{
					SystemGlobal.mainBroadcast = "ON_MainScene_Recommend_Effect";
					
					Messenger.Broadcast("ON_MainScene_Recommend");
				}
			}
			else
			{
				SystemGlobal.mainBroadcast = "ON_MainScene_Recommend_Finish";
				Messenger.Broadcast("ON_MainScene_Recommend");
			}
			break;

		case "ON_MainScene_Recommend_Effect":
			SystemGlobal.mainBroadcast = "ON_MainScene_Recommend_Finish";
			PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().isRecommend = true;
			
			// Types not listed here play no effect. The state is already Finish, but nothing is
			// broadcast from this branch.
			switch(data.recommendType)
			{
			case RecommendType.defaultStartType:
			case RecommendType.stepType:
				levelViewController.StepRecommendAction();
				break;
				
			case RecommendType.episodeDetailType:
				levelViewController.EpRecommendAction();
				break;
			}
			break;
			
		case "ON_MainScene_Recommend_Finish":
			// Resetting to "None" makes later broadcasts match no case. This phase also clears the
			// flow-clear flag, moves the flow to the promotion popup and unlocks and restarts the
			// category scroll animation.
			SystemGlobal.mainBroadcast = "None";
			PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().SetIsFlowClearEp (false);
			PritevioPlatform.GetFlowController().NextFlow(FlowName.promotion_popup);
			scrollActionObj.isLock = false;
			scrollActionObj.StartScrollAnimation();
			scrollActionObj.StartAnimationCard(true);
			
			GASendLog.SendScreen("home_all", string.Empty, string.Empty, string.Empty);
			break;
		}
	}
		
	/// <summary>
	/// Unlike ResetView, this also shows the bottom background and clears the isRecommend flag. It
	/// does not reload content data or show the promotion popup.
	/// </summary>
	public void Init()
	{
		this.nSelectTap		= 0;
		this.nOldSelectTap	= 0;
		
		tapController.ResetTap();
		levelViewController.ResetView();	
		levelViewController.DeleteMode(false);

		Linker.mainBg.ShowBottonBG();

		Linker.mainBg.ChangeBgColor( nSelectTap );

		PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().isRecommend = false;
	}
	
	public void ResetView()
	{
		// Content data is reloaded first so the tabs and pages rebuilt below reflect current
		// downloads, and listeners of OnChangePointValue are notified.
		PritevioPlatform.GetTableData().GetContentsDataController().RefreshData();
		
		Messenger.Broadcast("OnChangePointValue");
		
		this.nSelectTap		= 0;
		this.nOldSelectTap	= 0;
		
		tapController.ResetTap();
		
		levelViewController.ResetView();
		levelViewController.DeleteMode(false);

		Linker.mainBg.ChangeBgColor( nSelectTap );

		popupViewController.ShowPromotionPopup();
	}
	
	public void RefreshView()
	{
		tapController.RefreshTap();
		levelViewController.RefreshView();
		Linker.mainBg.ChangeBgColor( nSelectTap );

		popupViewController.ShowPromotionPopup();
	}
	
	public void InputClickTap(GameObject obj)
	{			
		SelectTap( obj.GetComponent<TapComponent>().nTapIndex );
	}
	
	public void SelectTap(int tapIndex)
	{
		// Re-selecting the current tab returns before any sound, visual change or logging.
		if( this.nSelectTap == tapIndex ) return;
		
		this.nOldSelectTap	= nSelectTap;
		this.nSelectTap		= tapIndex;
		
		tapController.SelectTapButton(this.nSelectTap);
		
		levelViewController.SetLevelScrollView( this.nSelectTap );

		Linker.mainBg.ChangeBgColor( nSelectTap );
		levelViewController.DeleteMode(false);	
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		// Indices outside 0 to 5 log no screen.
		switch(tapIndex)
		{
		case 0:
			GASendLog.SendScreen("home_all", string.Empty, string.Empty, string.Empty);
			break;
		case 1:
			GASendLog.SendScreen("home_level1", string.Empty, string.Empty, string.Empty);
			break;
		case 2:
			GASendLog.SendScreen("home_level2", string.Empty, string.Empty, string.Empty);
			break;
		case 3:
			GASendLog.SendScreen("home_level3", string.Empty, string.Empty, string.Empty);
			break;
		case 4:
			GASendLog.SendScreen("home_level4", string.Empty, string.Empty, string.Empty);
			break;
		case 5:
			GASendLog.SendScreen("home_myep", string.Empty, string.Empty, string.Empty);
			break;
		}
	}
	
	public void InputClickStep(GameObject obj)
	{	
		StepView stepInfo = obj.GetComponent<StepView>();
		stepInfo.StopStrongAction();

		
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		// In edit mode a tap deletes the step's downloaded resources, reloads content data and
		// refreshes the view. Steps with nothing downloaded are ignored.
		if(stepInfo.isEdit)
		{
			bool bDowndata = PritevioPlatform.GetContentResourceController().GetDownLoadDataPlayerPrefs( stepInfo.cellData.step_id );

			if( bDowndata )
			{
				PritevioPlatform.GetContentResourceController().DeleteEpisodeResource( stepInfo.cellData.step_id );
				PritevioPlatform.GetTableData().GetContentsDataController().RefreshData();

				Messenger.Broadcast("OnChangePointValue");

				RefreshView();
			}

		}
		else
		{
			// 나의 동화가 선택된 상태에서는 레벨을 체크하지 않는다.
			if(nSelectTap == 5 ){
				ShowEpisodeView( stepInfo.step_ID );
				return;
			}

			// step_Level is parsed as an integer and checked against the service. Levels that are
			// not enabled get the coming-soon popup instead of the episode list.
			int nStepLevel = int.Parse(stepInfo.cellData.step_Level);

			if(OBBEVOServiceClient.IsServiceEnableContent(nStepLevel))
			{
				ShowEpisodeView(stepInfo.step_ID);
			}
			else
			{
				PopupCommingSoon comming = (PopupCommingSoon)PritevioPlatform.GetPopupManager().PickIndexKeyPopup("PopupCommingSoon");
				
				// The popup is filled and shown only when it is not already visible, so repeated
				// taps do not stack it.
				if(comming.gameObject.activeSelf == false)
				{
					comming.SetObj(nStepLevel);
					
					PritevioPlatform.GetPopupManager().PopupShowEvent("PopupCommingSoon");
				}
			}
		}
	}
	
	public void ShowEpisodeView(string stepID)
	{
		levelViewController.ShowEpisodeView(stepID);

		TapjoyLog.PageView("Step/Episode List");
	}
	
	private void CloseEpisodeView()
	{	
		levelViewController.CloseEpisodeList();			
	}
	
	public void InputClickStudyObjective(GameObject obj)
	{	
		ObbevoSoundPlayer.PlaySoundEff("06_event_popup");

		EpisodeViewController epView = obj.GetComponent<EpisodeViewController>();

		popupViewController.CallStudyObjective( epView.step_ID  );
	}
	
	private string episodeID
	{
		set;
		get;
	}
	
	public void InputClickEpisode(GameObject obj)
	{	
		episodeObj = obj;
		EpisodeView epView = obj.GetComponent<EpisodeView>();
		epView.StopStrongAction();

		RunEpisode( epView.ep_ID );
	}
	
	public void InputClickAllPlay(GameObject obj)
	{
		episodeObj = obj;

		EpisodeViewController epView = obj.GetComponent<EpisodeViewController>();
		epView.StopStrongAction();
		
		RunAllEpisodes( epView.step_ID );
	}
	
	private void CheckEpPermission(string ep_Id)
	{
		// Sorts one episode id into permissionEpList or noPermissionEpList. Callers clear both
		// lists before a batch.
		bool isPer = PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission( ep_Id );
		
		if(isPer == true)
		{
			permissionEpList.Add(ep_Id);
		}
		else
		{
			noPermissionEpList.Add(ep_Id);
		}
	}
	
	private List<string> noPermissionEpList = new List<string>();
	private List<string> permissionEpList = new List<string>();
	
	public void RunEpisodeObjective(GameObject obj)
	{
		episodeObj = obj;
		RunEpisode ( obj.GetComponent<EpisodeObjective>().episodeData.ep_id );
	}
	
	/// <summary>
	/// Example: with a level that has no permission, an unowned episode, a cost of 3 points and 5
	/// points held, the episode is bought and ResultSingleEp continues. With 2 points held, the
	/// lead-payment popup opens instead.
	/// </summary>
	public void RunEpisode(string ep_ID)
	{
		episodeID = ep_ID;
		
		string stepID = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(ep_ID);
		scData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(stepID);
		
		bool isPer = PritevioPlatform.PermissionManager.PermissionController.IsLevelPermission( int.Parse(scData.step_Level) );
		if(isPer == true)
		{
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.play_episode, ep_ID, stepID, string.Empty,string.Empty,string.Empty, string.Empty);
			ForcingEpisode(episodeID);
		}
		else
		{
			// 1 -> 퍼미션 테이블에 있는 값인지 체크
			// 2 -> 사려고 하는 것이 실제 ep_id인지 체크
			noPermissionEpList.Clear();
			permissionEpList.Clear();
			
			CheckEpPermission(episodeID);
			
			if(permissionEpList.Count > 0)
			{				
				GASendLog.SendEvent(GATYPE.EVENT.LABEL.play_episode, ep_ID, stepID, string.Empty,string.Empty,string.Empty, string.Empty);
				ForcingEpisode(episodeID);
			}
			else
			{
				// If the episode cannot be paid for with points, the method returns without any
				// popup.
				if(!PritevioPlatform.BuyManager.BuyProductController.IsCorrectPaymentEpisode(
					noPermissionEpList[0], 
					"POINT"
				))
					return;

				int targetCost = PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost();
				int myPoint = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint();
				
				if( myPoint >= targetCost)
				{
					PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode(
						noPermissionEpList[0], 
						"POINT",
						"none",
						new BaseApiRequest.delegateCallBackEvent(ResultSingleEp)
					);	
				}
				else
				{
					ObbevoSoundPlayer.PlaySoundEff("30_modal_open");

					PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_LeadPayment");
				}
			}
		}
	}
	
	public void RunAllEpisodes(string step_ID)
	{
		// scData is kept for ResultAllEpPerMission, which reloads it by step id.
		scData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(step_ID);
		bool isPer = PritevioPlatform.PermissionManager.PermissionController.IsLevelPermission( int.Parse(scData.step_Level) );

		if(isPer == true)
		{
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.play_all, string.Empty, step_ID, string.Empty,string.Empty,string.Empty, string.Empty);
			// With level permission, all-play starts at the step's first episode.
			ForcingAllEpisodes(scData.episodeData_Array[0].episode_id);
		}
		else
		{
			episodeData_Array = scData.episodeData_Array;
			noPermissionEpList.Clear();
			permissionEpList.Clear();
			
			foreach(SequenceEpisodeData epData in episodeData_Array)
			{
				CheckEpPermission(epData.episode_id);
			}	
			
			// 이미 구매한 목록이 포함되어 있음
			if(permissionEpList.Count >= episodeData_Array.Length)
			{
				GASendLog.SendEvent(GATYPE.EVENT.LABEL.play_all, string.Empty, step_ID, string.Empty,string.Empty,string.Empty, string.Empty);
				ForcingAllEpisodes(scData.episodeData_Array[0].episode_id);
				return;
			}

			int targetCost = PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost();	
			int myPoint = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint();

			// Example: cost 3, three unowned episodes. With 10 points, 10 >= 9, so all three are
			// bought with resultCount 3 and useCost 9. With 5 points only the first is bought,
			// with resultCount 1 and useCost 3. With 2 points the payment popup opens.
			if(myPoint >= (targetCost * noPermissionEpList.Count)) 
			{
				resultCount = noPermissionEpList.Count;
				useCost = targetCost * resultCount;
				
				for(int i = 0; i < noPermissionEpList.Count; i++)
				{
					if(!PritevioPlatform.BuyManager.BuyProductController.IsCorrectPaymentEpisode(
						noPermissionEpList[i], 
						"POINT"
					))
						continue;
					
					PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode(	
						noPermissionEpList[i], 
						"POINT",
						"none",
						new BaseApiRequest.delegateCallBackEvent(ResultAllEp)
					);	
				}
			}
			else if(myPoint < (targetCost * noPermissionEpList.Count) && myPoint >= targetCost)
			{
				if(!PritevioPlatform.BuyManager.BuyProductController.IsCorrectPaymentEpisode(
					noPermissionEpList[0], 
					"POINT"
				))
					return;

				resultCount = 1;
				useCost = targetCost * resultCount;
				
				PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode(	
					noPermissionEpList[0], 
					"POINT",
					"none",
					new BaseApiRequest.delegateCallBackEvent(ResultAllEp)
				);	
			}
			else
			{
				ObbevoSoundPlayer.PlaySoundEff("30_modal_open");
				PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_LeadPayment");
			}
		}	
	}
	
	private void ResultSingleEp(ApiResultData ard)
	{
		if(ard.Success())
		{
			FBLog.AppEvent("SpentCredits", 0, "ContentID", noPermissionEpList[0]);
			// useCost is set here because the single-episode path does not set it before buying.
			useCost = PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost();
			PritevioPlatform.PermissionManager.PermissionController.RequestPermission( new BaseApiRequest.delegateCallBackEvent ( this.ResultSingleEpPerMission ) );		
		}
		else
		{
			this.PopupApiFail();
		}
	}
	
	private void ResultAllEp(ApiResultData ard)
	{
		if(ard.Success())
		{
			// Permissions are refreshed only after the last expected purchase succeeds.
			resultCount--;
			
			if(resultCount <= 0)
			{
				FBLog.AppEvent("SpentCredits", 0, "ContentID", noPermissionEpList[0]);
				PritevioPlatform.PermissionManager.PermissionController.RequestPermission( new BaseApiRequest.delegateCallBackEvent ( this.ResultAllEpPerMission ) );		
			}
		}
		else
		{
			PopupApiFail();
		}
	}
	
	private void ResultSingleEpPerMission(ApiResultData aRd)
	{
		if( aRd.Success() )
		{
			// The unpaid list is copied before it is rebuilt so episodes that are now owned can
			// each be logged as spent.
			List<string> tempNoPermList = new List<string>();
			tempNoPermList.AddRange(noPermissionEpList.ToArray());
			
			this.noPermissionEpList.Clear();
			this.permissionEpList.Clear();
			

			CheckEpPermission(episodeID);
			
			if(permissionEpList.Count > 0)
			{
				// episodeObj comes from either an EpisodeView or an EpisodeObjective
				// (RunEpisodeObjective), and the heart animation starts from that object's button.
				if(episodeObj.GetComponent<EpisodeView>() != null)
				{
					Linker.heartAction.UseHeartAction(episodeObj.GetComponent<EpisodeView>().heartButton, useCost);
				}
				else
				{
					Linker.heartAction.UseHeartAction(episodeObj.GetComponent<EpisodeObjective>().playButton.gameObject, useCost);
				}

				for(int i = 0; i < tempNoPermList.Count; i++)
				{
					if(permissionEpList.Contains(tempNoPermList[i]))
					{
						FBLog.AppEvent("SpentCredits", 0, "ContentID", tempNoPermList[i]);
					}
				}
				
				string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(episodeID);
				GASendLog.SendEvent(GATYPE.EVENT.LABEL.play_episode_heart, episodeID, stepId, string.Empty,string.Empty,string.Empty, string.Empty);
				
				// Invoke by name calls the parameterless ForcingEpisode after 1.1 s, giving the
				// heart animation time to play. That overload plays permissionEpList[0], which is
				// the episode just checked.
				Invoke( "ForcingEpisode" , 1.1f );
			}
			else
			{
				Debug.Log("Fail permissionEpList.Count <= 0");
			}
		}
		else
		{
			PopupApiFail();
		}
	}
	
	private void ResultAllEpPerMission(ApiResultData aRd)
	{
		if( aRd.Success() )
		{
			// Step data is fetched again so the episode array reflects the refreshed permission
			// state.
			scData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(scData.step_id);
			episodeData_Array = scData.episodeData_Array;
			
			List<string> tempNoPermList = new List<string>();
			tempNoPermList.AddRange(noPermissionEpList.ToArray());			
			
			noPermissionEpList.Clear();
			permissionEpList.Clear();
			foreach(SequenceEpisodeData epData in episodeData_Array)
			{
				CheckEpPermission(epData.episode_id);
			}	
			
			for(int i = 0; i < tempNoPermList.Count; i++)
			{
				if(permissionEpList.Contains(tempNoPermList[i]))
				{
					FBLog.AppEvent("SpentCredits", 0, "ContentID", tempNoPermList[i]);
				}
			}

			GASendLog.SendEvent(GATYPE.EVENT.LABEL.play_all_heart, string.Empty, scData.step_id, string.Empty,string.Empty,string.Empty, string.Empty);
			// If every episode in the step is now owned, all-play starts. After a partial purchase
			// (the points-for-one case), only the first permitted episode plays.
			if(permissionEpList.Count >= episodeData_Array.Length)
			{
				Linker.heartAction.UseHeartAction(episodeObj.GetComponent<EpisodeViewController>().AllPlayIcon, useCost);
				Invoke( "ForcingAllEpisodes" , 1.1f );
			}
			else
			{	
				Linker.heartAction.UseHeartAction(episodeObj.GetComponent<EpisodeViewController>().AllPlayIcon, useCost);
				Invoke( "ForcingEpisode" , 1.1f );
			}
		}
		else
		{
			PopupApiFail();
		}
	}
	
	private void PopupApiFail()
	{
		// Offline mode gets the network error alert. Online failures show an alert that resists
		// easy closing, and confirming it reloads the splash scene with firstMainLanding set.
		if(SystemGlobal.offlineMode)
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
		else
		{
			string contents = PritevioPlatform.GetLocalizeManager().ReturnId("restart_network_re");
			string button_text = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
			
			AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
			alertPopup.PreventEasyClose();
			alertPopup.Show(contents, button_text, ChangeOnlineMode);
		}
	}
	
	private void ChangeOnlineMode()
	{
		SystemGlobal.firstMainLanding = true;
		Application.LoadLevel("OBBEVO_SplashScene");
	}
	
	private SequenceEpisodeData[] 	episodeData_Array;
	private StepCellData			scData;
	
	/// <summary>
	/// This parameterless overload exists for Invoke. It starts from the first permitted episode,
	/// or shows the failure popup if none is permitted.
	/// </summary>
	private void ForcingAllEpisodes()
	{
		if(permissionEpList.Count > 0)
		{
			ForcingAllEpisodes(permissionEpList[0]);
		}
		else
		{
			PopupApiFail();
		}
	}
	
	public void ForcingAllEpisodes(string epID)
	{		
		ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");

		// The all-play flag is set before the download popup so the cut scene manager knows
		// whether to continue through the step's episodes.
		CutSceneManager.bAllPlayState = true;
		popupViewController.CallPopupDownLoad( epID );
	}
	
	private void ForcingEpisode()
	{
		if(this.permissionEpList.Count > 0)
		{
			ForcingEpisode(permissionEpList[0]);
		}
		else
		{
			PopupApiFail();
		}
	}	
	
	public void ForcingEpisode(string epID)
	{		
		ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");

		CutSceneManager.bAllPlayState = false;
		popupViewController.CallPopupDownLoad( epID  );
	}	
	
	public void InputDeleteMode(bool bEdit)
	{			
		// Index 5 is the my-episodes list. Delete mode is offered only when that list has entries,
		// and turning it on first goes through the kids-lock command.
		List<StepCellData> my_Data = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellDataListIndex(5);
		
		if(my_Data.Count > 0)
		{
			if(bEdit == true) 
			{
				CommandOpenKidsLock command = new CommandOpenKidsLock(delegate(bool pass) {
					levelViewController.DeleteMode(bEdit);
				});
				
				command.Execute();
			}
			else
			{
				levelViewController.DeleteMode(bEdit);
			}
		}
		else
		{
			string alertContent = PritevioPlatform.GetLocalizeManager().ReturnId("alert_myep_noep");
			AlertPopupController.GetAlertPopup().Show(alertContent);
		}
	}
	
	public bool gatekeeperLive = false;
	ToastPopupComponent tempToastPopupComponent = null;
	
	public void Gatekeeper()
	{
		// gatekeeperLive stops overlapping runs. Any earlier toast is closed before the gatekeeper
		// toast is shown and CheckLock starts.
		if(gatekeeperLive)
			return;
		
		gatekeeperLive = true;
		
		if(tempToastPopupComponent != null)
		{
			tempToastPopupComponent.ClosePopup();
		}
		
		tempToastPopupComponent = null;
		
		tempToastPopupComponent =
			 PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup ("Popup3 ToastGatekeeper");
		
		ToastPopupController.Show ("Popup3 ToastGatekeeper",true);
		
		StartCoroutine("CheckLock");
		
	}
	
	public void StopGatekeeper()
	{
		if(tempToastPopupComponent != null)
		{
			tempToastPopupComponent.SlowClosePopup();
		}
		
		tempToastPopupComponent = null;
		
		// StopCoroutine uses the string name because CheckLock was started by name.
		StopCoroutine("CheckLock");
		
		gatekeeperLive = false;
	}
	
	IEnumerator CheckLock()
	{
		// If StopGatekeeper runs within 0.7 s, this coroutine is stopped and delete mode is left
		// unchanged. Otherwise gatekeeperLive is still true, so delete mode turns on and then the
		// gatekeeper is stopped.
		yield return new WaitForSeconds(0.7f);
		
		
		levelViewController.DeleteMode(gatekeeperLive);
		
		StopGatekeeper();
	}

	public void HideMainViewAnimation()
	{
		PopupAnimationController.PageDownAnimation(this.gameObject, 0.0f);
	}

	public void ShowMainViewAnimation()
	{
		PopupAnimationController.PageUpAnimation(this.gameObject, 0.0f);
	}
}
