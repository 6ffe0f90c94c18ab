/*
 * Gives views a single entry point for alerts. Each Show overload fetches an AlertPopup from
 * AlertPopupController, passes its texts and callbacks through unchanged, and returns the popup so
 * the caller can keep working with it. The overloads cover body text only, one centered button and
 * two buttons, each with or without a title.
 */
using UnityEngine;

public class RalnerelAlertController: ViewController {
    
    // ---------- Show Function ---------- //
    public AlertPopup Show(string bodyText)
    {
        AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
        alertPopup.Show(bodyText);
        return alertPopup;
    }
    
    public AlertPopup Show(string bodyText, string leftButtonTitle, string rightButtonTitle, AlertPopup.OnSubmitCallback onLeftButtonSubmit, AlertPopup.OnSubmitCallback onRightButtonSubmit)
    {
        AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
        alertPopup.Show(bodyText, leftButtonTitle, rightButtonTitle, onLeftButtonSubmit, onRightButtonSubmit);
        return alertPopup;
    }
    
    public AlertPopup Show(string bodyText, string centerButtonTitle, AlertPopup.OnSubmitCallback onButtonSubmit)
    {
        AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
        alertPopup.Show(bodyText, centerButtonTitle, onButtonSubmit);
        return alertPopup;
    }

    public AlertPopup Show(string titleText, string bodyText, string centerButtonTitle, AlertPopup.OnSubmitCallback onButtonSubmit)
    {
        AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
        alertPopup.Show(titleText, bodyText, centerButtonTitle, onButtonSubmit);
        return alertPopup;
    }

    /// <summary>
    /// Titles and callbacks are passed in left-then-right order, so each callback belongs to the
    /// button in the same position.
    /// </summary>
    public AlertPopup Show(string titleText, string bodyText, string leftButtonTitle, string rightButtonTitle, AlertPopup.OnSubmitCallback onLeftButtonSubmit, AlertPopup.OnSubmitCallback onRightButtonSubmit)
    {
        AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
        alertPopup.Show(titleText, bodyText, leftButtonTitle, rightButtonTitle, onLeftButtonSubmit, onRightButtonSubmit);
        return alertPopup;
    }
}
