/*
 * Shows and hides PopupComponent objects. One ShowPopup runs the component's own ShowPopup before
 * activating it. The other only activates it, then turns the shared input block off for BottomUp
 * popups and on for every other type.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {

	public PopupController() {
	}

	public void ShowPopup(PopupComponent pPopup) {
		pPopup.ShowPopup ();
		pPopup.gameObject.SetActive (true);
	}
	
	public void ShowPopup(PopupComponent pPopup, int pTypeIndex) {
		pPopup.gameObject.SetActive (true);
		
		if (pPopup.popupType == PopupType.BottomUp)
		{
			Debug.Log("PopupShowEvent false");
			PritevioPlatform.GetPopupManager().SetActivePopInputBlock (false);
		}
		else
		{
			Debug.Log("PopupShowEvent true");
			PritevioPlatform.GetPopupManager().SetActivePopInputBlock (true);
		}
	}

	public void HidePopup(PopupComponent pPopup) {
		pPopup.gameObject.SetActive (false);
	}
}
