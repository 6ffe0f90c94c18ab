/*
 * Two-button popup that reports the choice to callBackResult: left passes false and right passes
 * true. With no callback set, neither button does anything, and neither closes the popup.
 */
using UnityEngine;

public class PopupPreview : PopupComponent 
{
    public delegate void KidsLockResult(bool isSuccess);
	public KidsLockResult callBackResult;
	
	public override void ShowPopup()
	{
		base.ShowPopup();
		PopupAnimationController.PopupAnimation(gameObject, 0.0f);
	}

	public override void HidePopup()
	{
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}

    public void SelectLeftButton()
    {
        if(callBackResult != null)
		{
        	callBackResult(false);
        }
    }
	
	public void SelectRightButton()
	{
        if(callBackResult != null)
		{
        	callBackResult(true);
        }
	}

    void Start()
    {
    }
}
