/*
 * Shows the daily attendance modal only when all three hold: the app is in the platform scene, the
 * network is reachable, and today's attendance is not complete. Every other case moves on to
 * webEventPopupAndQuest. When the modal opens, FlowEnd is not called here.
 */
using Ralnerel;
using UnityEngine;

public class AttendanceFlow : IPlatformFlow
{
	#region IPlatformFlow implementation

	public void FlowStart ()
	{
		if(PritevioPlatform.GetAppManager().IsPlatformScene() == false)
		{
			FlowEnd(FlowName.webEventPopupAndQuest);
		}
		else
		{
			if(RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == true)
			{
				if( PritevioPlatform.GetQuestsController().GetIsToDayAttendanceComplete() == false)
				{
					PageModalController.Show("PageModal_ModalAttendance", PageModalController.PageFlag.SingleTop);
				}
				else
				{
					FlowEnd(FlowName.webEventPopupAndQuest);
				}
			}
			else
			{
				FlowEnd(FlowName.webEventPopupAndQuest);				
			}
		}
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.attendance;
	}

	#endregion
}
