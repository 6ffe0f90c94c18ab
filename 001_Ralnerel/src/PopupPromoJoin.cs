/*
 * Shows a full-page popup with a single button. ShowPopup snaps it to the parent's origin and
 * plays the page animation. ClickButton plays a touch sound, runs the callback from SetCallback if
 * one is set, and closes with the back sound.
 */
using UnityEngine;

public class PopupPromoJoin : PopupComponent
{
    public OnCompleteCallback onCompleteCallback;
    public delegate void OnCompleteCallback();

    public override void ShowPopup()
    {
        base.ShowPopup();
        transform.localPosition = Vector3.zero;
        PopupAnimationController.PageAnimation(this.gameObject, 0f);
    }

    public override void HidePopup()
    {

    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    /// <summary>
    /// Replaces any earlier callback rather than adding to it.
    /// </summary>
    public void SetCallback(OnCompleteCallback onCompleteCallback)
    {
        this.onCompleteCallback = null;
        this.onCompleteCallback = onCompleteCallback;
    }

    public void ClickButton()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        if (onCompleteCallback != null)
        {
            onCompleteCallback();
        }
        ClosePopup();
    }

    void Start ()
    {

    }

}
