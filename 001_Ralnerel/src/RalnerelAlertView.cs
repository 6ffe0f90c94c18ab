/*
 * An alert view whose CloseView is overridden to do nothing.
 */
using UnityEngine;

public class RalnerelAlertView : RalnerelPopupView {
    
    public override void CloseView()
    {
    }
}
