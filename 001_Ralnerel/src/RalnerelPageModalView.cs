/*
 * A page modal that sends its show and close calls through the page modal controller, which stacks
 * and animates it.
 */
using UnityEngine;

public class RalnerelPageModalView : RalnerelPopupView
{
    
    public override void ShowView()
    {
        PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().Show(this);
        base.ShowView();
    }

    public override void CloseView()
    {
        PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().Close(this);
    }

}
