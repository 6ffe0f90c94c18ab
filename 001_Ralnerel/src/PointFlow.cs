/*
 * Flow step that fetches the user's point balance from the server and then always hands off to the
 * permission flow.
 */
using UnityEngine;

public class PointFlow : IPlatformFlow
{
	public PointFlow()
	{
	}

	public void FlowStart()
	{
		CheckMyPointServerRequest();
	}

	public void FlowEnd(FlowName nextFlowName)
	{
		// 다음 Flow 이동
		PritevioPlatform.GetFlowController().NextFlow (nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName()
	{
		FlowController.currentFlowName = FlowName.point;
	}
	
	/* - 포인트 서버로 부터 정보 불러오기 - */
	public void CheckMyPointServerRequest()
	{
		ApiRequestPointInfo mApiData = new ApiRequestPointInfo(ResultCheckMyPointServerRequest);
		PritevioPlatform.PostRequest(mApiData);
	}

	private void ResultCheckMyPointServerRequest(ApiResultData aRd)
	{
		CheckPointResultData pRd = aRd as CheckPointResultData;

		// On success POINT is parsed, e.g. "120" sets 120 points; on failure points are set to 0.
		// Both paths continue to permission.
		if (pRd.Success())
		{
			PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(int.Parse(pRd.POINT));
			FlowEnd(FlowName.permission);
		}
		else
		{
			PritevioPlatform.GetAccountManager().GetPointManager().SetPoint(0);
			FlowEnd(FlowName.permission);
		}
		
	}
}
