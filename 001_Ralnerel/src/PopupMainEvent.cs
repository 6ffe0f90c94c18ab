/*
 * Event popup with a "hide for three days" check box. Ticking the box stores today's short date
 * under the PlayerPrefs key "3DayPopup" and closes the popup. Check3DayPopupOpen reads that date
 * back to decide whether the popup may show again.
 */
using UnityEngine;

public class PopupMainEvent : PopupComponent
{
    public CheckBoxController cbcAfterView;
    public UILabel labelEventDate;

    public override void ShowPopup()
    {
        base.ShowPopup();
        PopupAnimationController.PopupAnimation(gameObject, 0.5f);
        SetPromotionDateText();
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
    /// Calls the base close directly, so the back sound from ClosePopup does not play.
    /// </summary>
    public void SelectAfterButton() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        base.ClosePopup();
    }

    public void SelectMemberJoinButton() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        PageModalController.Show("Popup0_Login_Main", PageModalController.PageFlag.SingleTop);
        base.ClosePopup();
    }

    private void SetPromotionDateText() {
    }

    /// <summary>
    /// The date is saved only when the toggle leaves the box ticked. Unticking keeps any date
    /// already stored.
    /// </summary>
    public void SelectHide() {
        cbcAfterView.ChangeCheckBox();

        if (cbcAfterView.bChecked) {
            System.DateTime time = System.DateTime.Now;
            PlayerPrefs.SetString("3DayPopup", time.ToShortDateString());

            ClosePopup();
        }
        else {
 
        }
    }

    /// <summary>
    /// Returns true when no date is stored or when now is later than the stored date plus three
    /// days. The short date has no time, so it parses to midnight. For example, saved at 15:00 on
    /// day D, it returns false until just after 00:00 on D+3.
    /// </summary>
    public bool Check3DayPopupOpen() {
        string promDay = PlayerPrefs.GetString("3DayPopup", string.Empty);

        if (string.IsNullOrEmpty(promDay)) {
            return true;
        }

        System.DateTime nowTime = System.DateTime.Now;
        System.DateTime promTime = System.DateTime.Parse(promDay);
        System.DateTime expTime = promTime.AddDays(3);

        int nCompare = System.DateTime.Compare(nowTime, expTime);

        if (nCompare > 0) {
            return true;
        }
        else {
            return false;
        }
    }
}
