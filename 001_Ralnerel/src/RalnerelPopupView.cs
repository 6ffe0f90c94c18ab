/*
 * A base popup view that shows, hides and closes by toggling its GameObject's active state, and
 * carries the isOverLap flag the controllers read when stacking.
 */
using UnityEngine;

public class RalnerelPopupView : RalnerelBaseView
{
	public bool isOverLap{set;get;}

    override public void ShowView()
    {
        this.gameObject.SetActive(true);
    }

	virtual public void HideView()
	{
		this.gameObject.SetActive(false);
	}

    override public void CloseView()
    {
        this.gameObject.SetActive(false);
    }

	/// <summary>
	/// Sendpopup signal
	/// </summary>
	public virtual void SendPopupLog()
	{

	}
}
