/*
 * Routes showing and closing through the popup controller, so the stack and animations stay in
 * step with the object's active state.
 */
using UnityEngine;

public class RalnerelPopupUIView : RalnerelPopupView
{
	public override void ShowView()
	{
		PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Show(this);
		base.ShowView();
	}

	public override void CloseView()
	{
		PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Close(this);
	}
}
