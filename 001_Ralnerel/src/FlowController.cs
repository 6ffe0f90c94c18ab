/*
 * Runs the app's startup sequence of flows. Each flow is an IPlatformFlow that ends by calling
 * NextFlow with the name of the flow that should follow. Start builds the list once. NextFlow
 * handles a few special names directly and otherwise starts the flow whose name matches. The
 * static currentFlowName is shared with every flow: each flow's SetFlowControllerCurrentFlowName
 * writes its own name there, and NextFlow compares against it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Ralnerel;
using Ralnerel.Util;

public class FlowController : MonoBehaviour 
{
	/// <summary>
	/// The order of this list is the search order of NextFlow; the first flow whose name matches is
	/// started.
	/// </summary>
	List<IPlatformFlow> listFlow = new List<IPlatformFlow>();

	Queue<FlowName> flowNameQueue = new Queue<FlowName>();

	public FlowName currentFlow; 
	/// <summary>
	/// After a successful NextFlow lookup, this holds the name of the flow just started.
	/// </summary>
	public static FlowName currentFlowName;

	/// <summary>
	/// PlatformDataEndFlow reads this to choose between the maintenance ending and the normal
	/// ending; endAllFlow resets it to nomal.
	/// </summary>
	public static FlowType flowType;	//일반 플로우 : nomal, 점검 플로우 : pageMaintain ,순서변경.. 추가될수있음

	public bool dataSetEnd { get; set; }
	public bool goToEpisode { get; set; }
	public string goToEpisodeId { get; set; }

	void Start ()
	{
		if(listFlow.Count != 0)
		{
			listFlow.Clear();
		}

		// OptionalXmlFlow and AppPushAgreeFlow are components, so they must be attached to the
		// same GameObject as this controller.
		OptionalXmlFlow optionalXmlFlow = GetComponent<OptionalXmlFlow>();
		listFlow.Add(optionalXmlFlow);

		LoginCheckFlow loginCheckFlow = new LoginCheckFlow();
		listFlow.Add(loginCheckFlow);

		AccountInfoFlow accountInfoFlow = new AccountInfoFlow();
		listFlow.Add(accountInfoFlow);

		PlayHistoryOfflineFlow playHistoryOfflineFlow = new PlayHistoryOfflineFlow();
		listFlow.Add(playHistoryOfflineFlow);

		EpisodePlayFlow episodePlayFlow 	 = new EpisodePlayFlow();
		listFlow.Add(episodePlayFlow);

		PointFlow pointFlow 	 	= new PointFlow ();
		listFlow.Add(pointFlow);

		PermissionFlow permissionFlow = new PermissionFlow();
		listFlow.Add(permissionFlow);

		BuyHistoryFlow buyHistoryFlow 		 = new BuyHistoryFlow();
		listFlow.Add(buyHistoryFlow);

		ReportFlow reportFlow				= new ReportFlow();
		listFlow.Add(reportFlow);

		QuestFlow questFlow				    = new QuestFlow();    
		listFlow.Add(questFlow);

		PlatformDataEndFlow platformDataEndFlow	  = new PlatformDataEndFlow();
		listFlow.Add(platformDataEndFlow);

		AppPushAgreeFlow appPushAgreeFlow = GetComponent<AppPushAgreeFlow>();
		listFlow.Add(appPushAgreeFlow);

		AttendanceFlow attendanceFlow = new AttendanceFlow();
		listFlow.Add(attendanceFlow);

		WebEventPopupFlow webEventPopupFlow 				= new WebEventPopupFlow();
		listFlow.Add(webEventPopupFlow);

		PromotionPopupFlow promotionPopupFlow				= new PromotionPopupFlow();
		listFlow.Add(promotionPopupFlow);

		PromotionBottomFlow promotionBottomFlow 			= new PromotionBottomFlow();
		listFlow.Add(promotionBottomFlow);

		MainSceneFlow mainSceneFlow = new MainSceneFlow();
		listFlow.Add(mainSceneFlow);
	}


	/// <summary>
	/// An existing entry is moved to the end instead of being duplicated. Because lookup stops at
	/// the first match, a flow whose name an earlier entry already serves is never reached.
	/// </summary>
	public void SetNewFlow(IPlatformFlow newFlow)
	{
		if(listFlow.Contains(newFlow) == true)
		{
			listFlow.Remove(newFlow);
		}
		listFlow.Add(newFlow);
	}

	bool IsCheckFlowName(FlowName nextFlowName)
	{
		if(nextFlowName == currentFlowName)
		{
			return true;
		}
		return false;
	}

	public void NextFlow(FlowName nextFlowName)
	{
		PlatformUiCamera.Instance.SystemUICameraSetActive(false, false);

		// defaultName restarts the sequence at the first flow.
		if(nextFlowName == FlowName.defaultName)
		{
			NextFlow(FlowName.optional_xml);
			return;
		}
		else if(nextFlowName == FlowName.popup_usage_agreement)
		{
			PDebug.Log("&&&&&&&&&&&& 게스트 로그인 푸쉬, ui 추가 해야함. ");
			// Outside the platform scene, the usage agreement popup is shown and no flow starts.
			// Inside it, the name falls through to the normal lookup below.
			if(PritevioPlatform.GetAppManager().IsPlatformScene() == false)
			{
				string langString = RalnerelApplicationContext.GetConext().GetServiceEnvironments().country;

				if(langString == "kr")
				{
					PritevioPlatform.GetQuickPopupManager().UsageAgreementPushAllowShowPopup();
				}
				else
				{
					PritevioPlatform.GetAppManager().GetAppPushController().SetNativeAppPushAgree(true);
					PlatformUiCamera.Instance.SystemUICameraSetActive(true, true);
					PritevioPlatform.GetQuickPopupManager().UsageAgreementShowPopup();
				}

				return;
			}
		}
		else if(nextFlowName == FlowName.production_opening)
		{
			Linker.main.ShowViewAction();
			return;
		}
		else if(nextFlowName == FlowName.recommend)
		{
			SystemGlobal.mainBroadcast = "ON_MainScene_Complete_Scroll";
			Linker.main.ContentsRecommend();
			return;
		}
		else if(nextFlowName == FlowName.endAllFlow)
		{
			// Resets the shared state so a later run starts from the beginning.
			currentFlowName = FlowName.defaultName;
			flowType = FlowType.nomal;

			flowNameQueue.Clear();
			dataSetEnd = false;
			Debug.Log("FlowName.endAllFlow");

			PlatformUiCamera.Instance.SystemUICameraSetActive(true, true);

			goToEpisodeId = string.Empty;

			return;
		}

		// Once dataSetEnd is set, a queued name takes precedence over the requested one.
		if(dataSetEnd == true)
		{
			if(flowNameQueue.Count != 0)
			{
				nextFlowName = flowNameQueue.Dequeue();
			}
		}
		// Each flow writes its name into currentFlowName before the compare. For example, for
		// account_info the loop writes optional_xml, then login_check, then account_info, and
		// starts AccountInfoFlow. If nothing matches, currentFlowName keeps the last flow's name
		// and no flow starts.
		foreach(IPlatformFlow flow in listFlow)
		{
			flow.SetFlowControllerCurrentFlowName();
			if(IsCheckFlowName(nextFlowName) == true)
			{
				flow.FlowStart();
				return;
			}
		}
	}
}
