/*
 * Parent menu modal that rebuilds a report view each time it opens and sends the menu buttons to
 * login info, shop, FAQ and settings. ShowPopup replaces any earlier report instance and clears
 * the report page history. It then shows the modal, records a screen view and sets a CHECK_REPORT
 * flag in PlayerPrefs before updating the account tab label.
 */
using UnityEngine;
public class ModalParentMenu : PageModalComponent
{
    public GameObject reportPrefeb;
    public GameObject reportGob;
    public UILabel accountTabMenuLabel;


    public override void ShowPopup()
    {
        // Set before base.ShowPopup runs.
        showDimBackground = false;
        // A report left from an earlier opening is destroyed at once, so only one instance lives
        // under this modal.
        if (reportGob != null)
            DestroyImmediate(reportGob);

        //Default 
        Messenger.Broadcast("OnShowParent");
        PritevioPlatform.GetPageSelector().GetReportPageHistoryController().ClearStack();

        reportGob = Instantiate(reportPrefeb) as GameObject;
        // Setting transform.parent keeps the world transform, so scale and local position are
        // reset to place the report at the modal's origin at unit size.
        reportGob.transform.parent = transform;
        reportGob.transform.localScale = new Vector3(1f, 1f, 1f);
        reportGob.transform.localPosition = new Vector3(0f, 0f, 0f);

        reportGob.GetComponent<ReportUIcontroller>().UIRefresh();

        base.ShowPopup();

        GASendLog.SendScreen("parent_home", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        PlayerPrefs.SetInt("CHECK_REPORT", 1);

        UpdateAccountTabMenu();
    }

    public override void HidePopup()
    {
        base.HidePopup();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }
       
    public void OnSelectLoginInfo()
    {
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.login_info, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_LoginInfo");
    }

    /// <summary>
    /// Shop and settings open as page modals over the top of this one; login info goes through the
    /// popup manager and FAQ loads in a webview.
    /// </summary>
    public void OnSelectShop()
    {
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.shop, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.OverTop);
    }

    public void OnSelectFAQ()
    {
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        WebviewPlugin.Load(OBBEVOServiceClient.Web.faq);
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.faq, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        GASendLog.SendScreen("faq", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public void OnSelectOption()
    {
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.settings, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        PageModalController.Show("PageModal_Option", PageModalController.PageFlag.OverTop);
    }

    /// <summary>
    /// Guests see the join label and members see the login info label.
    /// </summary>
    private void UpdateAccountTabMenu()
    {
        if (PritevioPlatform.GetAccountManager ().IsGuestIdMember ()) 
        {
            accountTabMenuLabel.text = PritevioPlatform.GetLocalizeManager ().ReturnId ("Set_guest_join");
        } 
        else 
        {
            accountTabMenuLabel.text = PritevioPlatform.GetLocalizeManager ().ReturnId ("Set_loginfo");
        }

        // When the label carries a LimitLabelTextWidth, it is reset after the text change.
        if (accountTabMenuLabel.GetComponent<LimitLabelTextWidth> () != null) 
        {
            accountTabMenuLabel.GetComponent<LimitLabelTextWidth> ().ResetLabelText ();
        }
    }
}
