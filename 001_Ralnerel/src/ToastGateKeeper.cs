/*
 * Toast popup that passes every override to the base class except ShowPopup, which is empty, so
 * showing it skips the base show.
 */
using UnityEngine;

public class ToastGateKeeper : ToastPopupComponent
{
	public ToastGateKeeper()
	{
		
	}

	public override void SetMessage( string xmlId)
	{
		base.SetMessage( xmlId );
	}
	
	public override void ShowPopup()
	{
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	
	public override void TweenGob()
	{
		base.TweenGob();
	}

	public override void SlowClosePopup()
	{
		base.SlowClosePopup();
	}
}
