/*
 * Requests the permission list and continues to buy_history whatever the result. The only other
 * effect is that a successful result while Obbevo_Main_Scene is loaded clears
 * SystemGlobal.isQuickJoin.
 */
using Ralnerel.Util;
using UnityEngine;
using Ralnerel;

public class PermissionFlow : IPlatformFlow
{
	#region IPlatformFlow implementation
	public void FlowStart ()
	{
		PritevioPlatform.PermissionManager.PermissionController.RequestPermission(new BaseApiRequest.delegateCallBackEvent(ResultPermissionList));
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.permission;
	}
	#endregion

	/// <summary>
	/// Checks the loaded scene by its name instead of calling the app manager's IsPlatformScene.
	/// </summary>
	bool IsPlatformScene()
	{
		if(Application.loadedLevelName == "Obbevo_Main_Scene")
		{
			return true;
		}
		return false;
	}

	void ResultPermissionList(ApiResultData aRd)
	{
		if(aRd.Success() == true)
		{
			PDebug.Log("ResultEpisodeList Success");
			if(IsPlatformScene() == true)
			{
				//Outgame Flow FirstLoad 상태
				SystemGlobal.isQuickJoin = false;

				FlowEnd(FlowName.buy_history);
				return;
			}
		}
		else
		{
			Debug.Log("ResultEpisodeList fail");
			//실패 공통 처리.
			FlowEnd(FlowName.buy_history);
			return;
		}

		FlowEnd(FlowName.buy_history);
	}
}
