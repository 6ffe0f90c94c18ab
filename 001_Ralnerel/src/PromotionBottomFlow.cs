/*
 * Opens the promotion notice and moves on to obbevo_main_scene in the same call, without waiting
 * for the notice to close.
 */
using UnityEngine;

/*
 * 프로모션 배너 Flow
 * */
public class PromotionBottomFlow : IPlatformFlow
{
	public PromotionBottomFlow()
	{

	}
	
	public void FlowStart()
	{
		PromotionController.instance.OpenPromotionNotice();
		FlowEnd(FlowName.obbevo_main_scene);
	}
	
	public void FlowEnd(FlowName nextFlowName)
	{
		// 다음 Flow 이동
		PritevioPlatform.GetFlowController().NextFlow (nextFlowName);
	}
	
	public void SetFlowControllerCurrentFlowName()
	{
		FlowController.currentFlowName = FlowName.promotion_bottom;
	}
}
