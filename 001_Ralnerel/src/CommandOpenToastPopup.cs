/*
 * Fetches the shared toast popup by key, puts the message given to the constructor on it, then
 * shows it through the toast controller.
 */
using UnityEngine;

public class CommandOpenToastPopup : ICommand
{
    private string msg;


    public CommandOpenToastPopup(string msg)
    {
        this.msg = msg;
    }

    public void Execute()
    {
		ToastPopupComponent pageBase = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup0 ToastMessagePopup");
		ToastMessagePopup toastPopup = pageBase as ToastMessagePopup;

		toastPopup.SetMessage(msg);
		ToastPopupController.Show("Popup0 ToastMessagePopup");
    }
}
