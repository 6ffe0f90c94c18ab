/*
 * Opens the promotion popup; Callback leads on to promotion_bottom.
 */
using UnityEngine;

/*
 * 프로모션 팝업 Flow
 * */
public class PromotionPopupFlow : IPlatformFlow
{
	private CheckPopupVisibleInPeriod checkPopupVisibleInPeriod = new CheckPopupVisibleInPeriod();
	
	public PromotionPopupFlow()
	{

	}

	public void FlowStart()
	{
		PromotionController.instance.OpenPromotionPopup();
	}

	void Callback()
	{
		FlowEnd (FlowName.promotion_bottom);
	}

	public void FlowEnd(FlowName nextFlowName)
	{
		// Callback is removed from OnEndPromotion only when online and on the first main landing,
		// so a later promotion end does not advance the flow again.
		if (!SystemGlobal.offlineMode && SystemGlobal.firstMainLanding)
		{
			PromotionController.instance.OnEndPromotion -= Callback;
		}
		// 다음 Flow 이동
		PritevioPlatform.GetFlowController().NextFlow (nextFlowName);
	}
	
	public void SetFlowControllerCurrentFlowName()
	{
		FlowController.currentFlowName = FlowName.promotion_popup;
	}
}
