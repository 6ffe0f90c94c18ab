/*
 * Routes a toast's show and close through the toast controller, which stacks the toast and closes
 * it when its timer runs out.
 */
using UnityEngine;

public class RalnerelToastView : RalnerelPopupView
{
	public override void ShowView()
	{
		PritevioPlatform.GetRalnerelPopupManager().GetRalnerelToastController().Show(this);
		base.ShowView();
	}

	public override void CloseView()
	{
		PritevioPlatform.GetRalnerelPopupManager().GetRalnerelToastController().Close(this);
	}
}
