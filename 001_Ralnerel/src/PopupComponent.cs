/*
 * Base for simple popups: ShowPopup calls an empty tween hook, and ClosePopup switches off the
 * shared popup input block and tells the popup manager the popup was hidden.
 */
using UnityEngine;

public class PopupComponent : MonoBehaviour {
	public PopupType popupType;
	public float speed;
	public iTween.EaseType easeTypeStart;

	public virtual void ShowPopup()
	{
		TweenGob ();

	}
	
	public virtual void HidePopup()
	{
		
	}
	
	public virtual void ClosePopup()
	{
		PritevioPlatform.GetPopupManager ().SetActivePopInputBlock (false);
		PritevioPlatform.GetPopupManager ().PopupHideEvent ();
	}

	private void TweenGob()
	{
	}
}
