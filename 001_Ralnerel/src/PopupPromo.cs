/*
 * Shows a promotional popup offering to continue or to join; its texts and close button depend on
 * whether the platform scene is active. The left button runs an optional callback and then hides
 * the popup. The right button opens the quick join popup, and only in the platform scene does it
 * set the join route and hide the popup.
 */
using UnityEngine;

public class PopupPromo : MonoBehaviour
{
    public delegate void OnSubmitCallback();

    public OnSubmitCallback onConfirmButton1;
    public OnSubmitCallback onConfirmButton2;

    public UILabel labelLeft;
    public UILabel LabelRight;
    public UILabel labelBtnLeft;
    public UILabel labelBtnRight;

    public GameObject btnClose;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Replaces any earlier callback; the parameterless overload keeps whatever callback was last
    /// set.
    /// </summary>
    public void PopupShow(OnSubmitCallback onLeftButtonSubmit)
    {
        onConfirmButton1 = onLeftButtonSubmit;
        PopupShow();
    }

    public void PopupShow()
    {
        // Centers the popup on its parent. The close button and the open animation appear only in
        // the platform scene.
        transform.localPosition = Vector3.zero;

        if (PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            btnClose.SetActive(true);
            PopupAnimationController.PageAnimation(gameObject, 0.5f);
        }
        else
        {
            btnClose.SetActive(false);
        }
        RefreshUI();
    }

    public void PopupClose()
    {
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The right label reads the same key in both scenes; only the left label and the two button
    /// captions differ.
    /// </summary>
    public void RefreshUI()
    {
        if (PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            labelLeft.text = PritevioPlatform.GetLocalizeManager().ReturnId("Preview_before_msg");
            LabelRight.text = PritevioPlatform.GetLocalizeManager().ReturnId("Join_msg_ep100");
        }
        else
        {
            labelLeft.text = PritevioPlatform.GetLocalizeManager().ReturnId("Preview_after_msg");
            LabelRight.text = PritevioPlatform.GetLocalizeManager().ReturnId("Join_msg_ep100");
        }

        if (PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            labelBtnLeft.text = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_preview_play");
            labelBtnRight.text = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_join_enjoyep");
        }
        else
        {
            labelBtnLeft.text = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_gotohome");
            labelBtnRight.text = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_join_enjoyepfull");
        }
    }

    public void ClickLeftButton()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        // The callback runs while the popup is still active. The popup is deactivated afterwards
        // whether or not a callback was set.
        if (null != onConfirmButton1)
            onConfirmButton1();

        gameObject.SetActive(false);
    }

    public void ClickRightButton()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        PritevioPlatform.GetQuickPopupManager().QuickJoinShowPopup();

        // Outside the platform scene the popup stays active and the join route string is not set.
        if (PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            UserLog.ROUTE_ACCOUNT_JOIN = "main preview";
            gameObject.SetActive(false);
        }
    }

    public void RefreshShop()
    {
    }
}
