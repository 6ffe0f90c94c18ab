/*
 * Last flow in the list: it hands control to the main scene starter and does not call FlowEnd
 * itself.
 */
using Ralnerel.Util;
using UnityEngine;

public class MainSceneFlow : IPlatformFlow
{
	#region IPlatformFlow implementation

	public void FlowStart ()
	{
		Linker.mainSceneStart.MainScene();
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.obbevo_main_scene;
	}

	#endregion
}
