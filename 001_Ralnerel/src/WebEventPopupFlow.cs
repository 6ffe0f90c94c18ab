/*
 * With network access, opens the event popup and stays in this flow; without it, skips straight to
 * the recommend flow.
 */
using UnityEngine;

/*
 * 웹에 기록된 이벤트 정보 Flow
 * */
public class WebEventPopupFlow : IPlatformFlow
{
	public WebEventPopupFlow()
	{

	}

	public void FlowStart()
	{
		if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
		{
			PritevioPlatform.GetTableData().GetEventPopupDataController().OpenEventPopup();
		}
		else
		{
			FlowEnd (FlowName.recommend);
		}
	}

	public void FlowEnd(FlowName nextFlowName)
	{
		// 다음 Flow 이동
		PritevioPlatform.GetFlowController ().NextFlow (nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName()
	{
		FlowController.currentFlowName = FlowName.webEventPopupAndQuest;
	}
}
