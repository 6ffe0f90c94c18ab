/*
 * Lets the user choose between paying with points or through the store. SetPriceData fills the
 * labels. Each choice closes the popup through the base ClosePopup (so no back sound plays), runs
 * its callback if one is set, then clears that callback so it fires at most once per assignment.
 */
using UnityEngine;

public class PopupPurchaseType : PopupComponent
{
    public delegate void OnCompleteCallback();

    public OnCompleteCallback onSelectPointPurchase;
    public OnCompleteCallback onSelectStorePurchase;
    public UILabel msg;
    public UILabel point;
    public UILabel price;

    void Start()
    {

    }
    /// <summary>
    /// The point value is shown as integer text, and the price is shown as given.
    /// </summary>
    public void SetPriceData(int point, string price)
    {
        this.point.text = point.ToString();
        this.price.text = price;
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        PopupAnimationController.PopupAnimation(this.gameObject, 0f);
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    public void OnSelectPointPurchase()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        base.ClosePopup();
        if (onSelectPointPurchase != null)
        {
            onSelectPointPurchase();
        }
        onSelectPointPurchase = null;
    }

    public void OnSelectStorePurchase()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        base.ClosePopup();
        if (onSelectStorePurchase != null)
        {
            onSelectStorePurchase();
        }
        onSelectStorePurchase = null;
    }
}
