/*
 * Marks the end of platform data setup. In the page maintenance flow type it notifies the app
 * manager and stops there. Otherwise it ends the main scene landing and continues to
 * production_opening, which NextFlow handles by starting the view action.
 */
using Ralnerel.Util;
using UnityEngine;

public class PlatformDataEndFlow : IPlatformFlow
{
	#region IPlatformFlow implementation
	public void FlowStart ()
	{
		if(FlowController.flowType == FlowType.pageMaintain)
		{
			PritevioPlatform.GetAppManager().PgeMaintainPlatformDataEnd();
		}
		else
		{
			PritevioPlatform.GetAppManager().PlatformMainSceneLandingEnd();
			FlowEnd(FlowName.production_opening);
		}
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.platformData_setting_end;
	}

	#endregion
}
