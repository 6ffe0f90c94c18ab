/*
 * Requests the purchase history and moves on to report_data when the answer arrives, whether the
 * request succeeded or not.
 */
using Ralnerel;
using Ralnerel.Util;
using UnityEngine;

public class BuyHistoryFlow : IPlatformFlow 
{
	#region IPlatformFlow implementation

	public void FlowStart ()
	{
		FlowBuyHistory();
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.buy_history;
	}

	#endregion

	void FlowBuyHistory()
	{
		PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory(new BaseApiRequest.delegateCallBackEvent(CallBackBuyHistoryRequest));
	}

	void CallBackBuyHistoryRequest(ApiResultData aRd)
	{
		// The next flow starts before the error is logged, so a failed request only leaves a log
		// line and never stops the sequence.
		FlowEnd(FlowName.report_data);
		if(aRd.Success() == false)
		{
			PDebug.Log("CallBack BuyHistory Request error : " + aRd.res);
		}
	}
}
