/*
 * Popup with an empty show and hide; closing falls through to PopupComponent's ClosePopup.
 */
using UnityEngine;
using TapjoyUnity;

public class PopupAgreement : PopupComponent
{
	public override void ShowPopup()
	{
	}
	
	public override void HidePopup()
	{       
	}
	
	public override void ClosePopup()
	{
		base.ClosePopup();
	}


	
	void Start()
	{
	}
	
}
