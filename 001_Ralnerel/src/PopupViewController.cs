/*
 * Opens the join, shop, notice, learning-objective and preview popups through the platform
 * managers. Preview results go either to the shop page or to the episode download/play path.
 * CallPreviewPopup stores the episode id, and the parameterless right-button callback later hands
 * it to CallPopupDownLoad, so a preview must be requested before that callback runs.
 * CallPopupDownLoad plays a step that is already flagged as downloaded. Otherwise it starts the
 * download when the network is available, or shows a network error.
 */
using UnityEngine;

public class PopupViewController : MonoBehaviour {

	/// <summary>
	/// Episode id of the last preview request, kept because the popup callbacks take no arguments.
	/// </summary>
	private string ep_ID;

	// Use this for initialization
	void Start () {
	
	}

	public void ShowQuickJoin(){
		QuickPopupManager quickpopList =  PritevioPlatform.GetQuickPopupManager();
		quickpopList.QuickJoinShowPopup();	

		// Records where the account join was started, for user logging.
		UserLog.ROUTE_ACCOUNT_JOIN = "quick join / mainLevelSelectBar";
	}

	public void ShowPageJoin(){
		PageModalController.Show("Popup0_Login_Main", PageModalController.PageFlag.SingleTop);	
	}
	//프로모션이면 팝업보여줌
	public void ShowPromotionPopup(){
		// The promotion join popup appears only during a promotion event when there is no login
		// record, and its button then opens quick join.
		if(PritevioPlatform.GetAccountManager().PromotionEvent()){
			if(!PritevioPlatform.GetAccountManager().IsCheckLoginRecord()){
				PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_PromoJoin");
				PopupComponent ppc = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_PromoJoin");
				// The cast relies on the popup registered under this key being a PopupPromoJoin.
				PopupPromoJoin pop = (PopupPromoJoin)ppc;
				pop.SetCallback(ShowQuickJoin);
			}
		}
	}

	public void ShowPageShop(int shopIndex){
		PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.SingleTop);	
	}

	public void ShowPageNotice(){
		PageModalController.Show("PopupPageModal_Notice",PageModalController.PageFlag.SingleTop);
	}

	//연습보기 팝업 show.
	public void CallStudyObjective(string stepId){
		PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_LearningObjective");
		PopupComponent ppc = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_LearningObjective");
		PopupLearningObjective pop = (PopupLearningObjective)ppc;
		pop.ResetView(stepId);
	}
	//미리보기 팝업 show.
	public void CallPreviewPopup(string epID){
		ep_ID = epID;
		
		//체험판 동안 유료회원이었다면.
		if(PritevioPlatform.GetAccountManager().IsCheckLoginRecord())
		{
			// With a login record the expired-trial alert is shown; its left button opens the shop
			// and its right button goes on to download or play.
			string popTitle = PritevioPlatform.GetLocalizeManager().ReturnId("pop_t_freeexpired_1");
			string popText = PritevioPlatform.GetLocalizeManager().ReturnId("pop_msg_freeexpired_1");
			string LeftBtn = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_buyotherpass");
			string RightBtn = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_buysubpass");
			AlertPopupController.GetAlertPopup().Show(popTitle, popText, LeftBtn, RightBtn, LeftCallBackPreviewResult, RightCallBackPreviewResult);
		}else if (PritevioPlatform.GetAccountManager().PromotionEvent()){
			// During a promotion the promo popup object is activated directly, and its result
			// skips the alert and goes straight to download or play.
			GameObject obj = PritevioPlatform.GetQuickPopupManager().PopupPromoObj;
			obj.SetActive(true);
			PopupPromo pop = obj.GetComponent<PopupPromo>();
			pop.PopupShow(RightCallBackPreviewResult);
		}else{
			string popTitle = PritevioPlatform.GetLocalizeManager().ReturnId("pop_t_freeexpired_1");
			string popText = PritevioPlatform.GetLocalizeManager().ReturnId("pop_msg_freeexpired_1");
			string LeftBtn = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_buyotherpass");
			string RightBtn = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_buysubpass");
			AlertPopupController.GetAlertPopup().Show(popTitle, popText, LeftBtn, RightBtn, LeftCallBackPreviewResult, RightCallBackPreviewResult);
		}
	}
	//미리보기 팝업결과.
	public void LeftCallBackPreviewResult(){
		ShowPageShop(0);
	}
	public void RightCallBackPreviewResult(){
		CallPopupDownLoad(ep_ID);
	}
	//Download팝업 show.
	public void CallPopupDownLoad(string epID){

		// The download flag is stored per step, so the episode id is first mapped to its step id.
		string nstep_ID = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epID);
		bool isDownLoad = PritevioPlatform.GetContentResourceController().GetDownLoadDataPlayerPrefs(nstep_ID);

		if(isDownLoad){
			PDebug.Log("Play");
			UserLog.RecordEpisodePlayCount();
			PritevioPlatform.GetContentResourceController().EpisodePlay(nstep_ID, epID);
		}else{
			if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess()){
				PDebug.Log("DownLoad");
				StepCellData sceneCellData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(nstep_ID);
				PritevioPlatform.GetContentResourceController().SetupDownLoadScene(nstep_ID, epID, false, sceneCellData);
			}else{
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
			}
		}
	}
}
