using UnityEngine;
using TapjoyUnity;
using Tutor;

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
