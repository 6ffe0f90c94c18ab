/*
 * Routes navigation requests, given as a page-type name string, to the matching screen. Main tabs
 * go through MainController, modals and popups through PageModalController and the popup manager,
 * and web pages through WebviewPlugin. Step and episode views go through the main linker. The
 * string GotoPage parses the name into PageType and drops unknown names, while the two int
 * overloads only log. Each option page opens the option modal first, and most then pick its
 * OptionMenu to select a section. Report pages open the parent menu, and three of them start a
 * coroutine that waits 0.2 seconds before selecting a report section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageSelector : MonoBehaviour
{
    /// <summary>
    /// Values are grouped by area in hundreds or thousands, but GotoPage matches member names, not
    /// numbers, so renaming a member changes which strings are accepted.
    /// </summary>
    public enum PageType
    {
        main_all = 100,
        main_lv1 = 101,
        main_lv2 = 102,
        main_lv3 = 103,
        main_lv4 = 104,
        main_my = 105,

        shop = 200,

        mission_progress = 300,
        mission_complete = 301,

        parent_menu = 400,

        child_menu = 500,

        profile_create = 600,
        profile_modify = 700,

        option_main = 800,
        option_logininfo = 801,
        option_reissuepassword = 802,
        option_myticket = 803,
        option_terms = 804, // 공통
        option_privacy = 805, // 공통
        option_faq = 806, // 공통
        option_leave = 807,
        
        member_main = 900,	            //회원가입메인
        member_join = 901,              //회원가입 
        member_login = 902,             //회원로그인
        member_emailogin = 903,	        //이메일로그인
        member_quickjoin = 904,         //간편퀵 회원가입
        member_quicklogin = 905,        //간편퀵 회원로그인
        member_regist = 906,

        webview_terms = 1000,
        webview_privacy = 1001,
        webview_faq = 1002,
        webview_store = 1003,
        webview_fb = 1004,
        webview_insta = 1005,

        report_main = 2000,
        report_card = 2100,
        report_report = 2200,
        report_report_lv1 = 2201,
        report_report_lv2 = 2202,
        report_report_lv3 = 2203,
        report_report_lv4 = 2204,
        report_stat = 2300,
        report_stat_time = 2301,
        report_stat_play = 2302,
        report_stat_word = 2303,
        report_stat_rank = 2304,

        step_info = 3000,

        objective_step = 4000,

        forcing_episode = 5000,
        forcing_episode_all = 6000,
    }

    /// <summary>
    /// Fetched from the same object in Start; it stays null until then, or if no such component is
    /// attached.
    /// </summary>
    ReportPageHistoryController reportPageHistoryController = null;
    /// <summary>
    /// Holds the parent-menu modal most recently looked up by the report coroutines.
    /// </summary>
    ModalParentMenu parent;

    // Use this for initialization
    void Start()
    {
        reportPageHistoryController = GetComponent<ReportPageHistoryController>();
    }

    public ReportPageHistoryController GetReportPageHistoryController()
    {
        return reportPageHistoryController;
    }

    /// <summary>
    /// Opens no page; it only writes a log message.
    /// </summary>
    public void GotoPage(int type, int num = 0)
    {
        Debug.Log("change code change code change code change code change code");
    }

    /// <summary>
    /// Opens no page; it only writes a log message.
    /// </summary>
    public void GotoPage(int type, string strId = "0")
    {
        Debug.Log("change code change code change code change code change code");
    }

    /// <summary>
    /// Every valid name reaches exactly one case below, and strId is used only by the step and
    /// episode cases, which receive "0" when it is omitted.
    /// </summary>
    public void GotoPage(string type, string strId = "0")
    {
        // 이동가능한 페이지 타입이면 타입변수에 저장한다.
        PageType pagetype;
        // IsDefined on a string matches member names exactly and case-sensitively, so "main_all"
        // is accepted while "100" or "Main_All" makes the method return with nothing shown.
        if (System.Enum.IsDefined(typeof(PageType), type))//Type이 존재하는지 검사
        {
            pagetype = (PageType)System.Enum.Parse(typeof(PageType), type);
        }
        else
        {
            return;
        }

        // 타입별로 적절한 페이지로 이동한다.
        MoreAppsData moreData = MoreAppsDataController.GetMoreAppsData("1000000001");

        // The moreData fetched above is read only by the webview_store case, for the package name
        // it passes to the app store.
        switch (pagetype)
        {
            // Main cases select tabs in enum order: main_all is tab 0, main_lv1 to main_lv4 are
            // tabs 1 to 4, and main_my is tab 5.
            case PageType.main_all:
                {
                    Linker.main.GetComponent<MainController>().SelectTap(0);
                }
                break;
            case PageType.main_lv1:
                {
                    Linker.main.GetComponent<MainController>().SelectTap(1);
                }
                break;
            case PageType.main_lv2:
                {
                    Linker.main.GetComponent<MainController>().SelectTap(2);
                }
                break;
            case PageType.main_lv3:
                {
                    Linker.main.GetComponent<MainController>().SelectTap(3);
                }
                break;
            case PageType.main_lv4:
                {
                    Linker.main.GetComponent<MainController>().SelectTap(4);
                }
                break;
            case PageType.main_my:
                {
                    Linker.main.GetComponent<MainController>().SelectTap(5);
                }
                break;

            case PageType.shop:
                {
                    PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.SingleTop);
                }
                break;

            // Progress and complete open the same mission modal; nothing here selects a sub-view.
            case PageType.mission_progress:
                {
                    PageModalController.Show("PageModal_Mission", PageModalController.PageFlag.SingleTop);
                }
                break;
            case PageType.mission_complete:
                {
                    PageModalController.Show("PageModal_Mission", PageModalController.PageFlag.SingleTop);
                }
                break;

            // The parent menu is opened through the header controller rather than
            // PageModalController.
            case PageType.parent_menu:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;

            case PageType.child_menu:
                {
                    PageModalController.Show("PageModal_Profile_Select", PageModalController.PageFlag.SingleTop);
                }
                break;

            // The return leaves GotoPage entirely, so non-members get nothing. Members get the
            // create popup, shown with OverTop rather than SingleTop.
            case PageType.profile_create:
                {
                    if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false) return;

                    PageModalController.Show("Popup0_Profile_Child_Create", PageModalController.PageFlag.OverTop);
                }
                break;
            // EditProfileObject applies its own login check before anything is shown.
            case PageType.profile_modify:
                {
                    EditProfileObject();
                }
                break;

            case PageType.option_main:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);
                }
                break;

            // The option modal is shown before the login check, so a non-member still lands on the
            // option page; only members get the login-info section selected.
            case PageType.option_logininfo:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false) return;

                    OptionMenu optionMenu = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option") as OptionMenu;
                    optionMenu.SelectLoginInfo();
                }
                break;

            // This case is gated on the guest-id check rather than the login-record check. When
            // that check is false, the option modal stays as just shown.
            case PageType.option_reissuepassword:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    if (PritevioPlatform.GetAccountManager().IsGuestIdMember() == false) return;

                    OptionMenu optionMenu = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option") as OptionMenu;
                    optionMenu.SelectChangePassword();
                }

                break;

            // Opens the option modal without selecting any section afterwards.
            case PageType.option_myticket:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false) return;
                }
                break;

            // Terms, privacy and FAQ select their sections with no membership check.
            case PageType.option_terms:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    OptionMenu optionMenu = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option") as OptionMenu;
                    optionMenu.SelectUserAgreement();
                }
                break;

            case PageType.option_privacy:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    OptionMenu optionMenu = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option") as OptionMenu;
                    optionMenu.SelectProtectivePolicy();
                }
                break;

            case PageType.option_faq:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    OptionMenu optionMenu = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option") as OptionMenu;
                    optionMenu.SelectFAQ();
                }
                break;
            // Leaving is gated on the login-record check, after the modal is already shown.
            case PageType.option_leave:
                {
                    PageModalController.Show("PageModal_Option", PageModalController.PageFlag.SingleTop);

                    if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false) return;

                    OptionMenu optionMenu = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option") as OptionMenu;
                    optionMenu.SelectLeave();
                }
                break;

            // Each member page maps to a login popup by prefab name, all opened with SingleTop.
            case PageType.member_main:
                {
                    PageModalController.Show("Popup0_Login_Main", PageModalController.PageFlag.SingleTop);
                }
                break;
            case PageType.member_join:
                {
                    PageModalController.Show("Popup0_Login_MemberJoin", PageModalController.PageFlag.SingleTop);
                }
                break;
            case PageType.member_login:
                {
                    PageModalController.Show("Popup0_Login_MemberLogin", PageModalController.PageFlag.SingleTop);
                }
                break;
            case PageType.member_emailogin:
                {
                    PageModalController.Show("Popup0_Login_EmailLogin_Form", PageModalController.PageFlag.SingleTop);
                }
                break;

            // Quick join, quick login and register go through the quick popup manager instead of
            // PageModalController.
            case PageType.member_quickjoin:
                {
                    PritevioPlatform.GetQuickPopupManager().QuickJoinShowPopup();
                }
                break;

            case PageType.member_quicklogin:
                {
                    PritevioPlatform.GetQuickPopupManager().QuickLoginShowPopup();
                }
                break;

            case PageType.member_regist:
                {
                    PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
                }
                break;

            // The three webview cases load addresses held on the service client, with no
            // PlayerPrefs flag or quest refresh.
            case PageType.webview_terms:
                {
                    WebviewPlugin.Load(OBBEVOServiceClient.Web.term);
                }
                break;
            case PageType.webview_privacy:
                {
                    WebviewPlugin.Load(OBBEVOServiceClient.Web.privacy);
                }
                break;
            case PageType.webview_faq:
                {
                    WebviewPlugin.Load(OBBEVOServiceClient.Web.faq);
                }
                break;
            // Writes 1 to PlayerPrefs under the key "webview_store" before opening the store for
            // moreData's package. It then refreshes the quest list and broadcasts
            // OnChangePointValue to its listeners.
            case PageType.webview_store:
                {
                    PlayerPrefs.SetInt(PageType.webview_store.ToString(), 1);
                    Ralnerel.RalnerelApplicationContext.GetConext().native.api.OpenAppStore(moreData.moreapps_PackageName);
                    PritevioPlatform.GetQuestsController().RefreshQuestList();
                    Messenger.Broadcast("OnChangePointValue");
                }
                break;
            // Same flag, refresh and broadcast pattern as the store case. The Korean page is
            // chosen only when the service language is exactly "kr", otherwise the English one.
            case PageType.webview_fb:
                {
                    PlayerPrefs.SetInt(PageType.webview_fb.ToString(), 1);
                    if (Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language == "kr")
                    {
                        WebviewPlugin.Load(OBBEVOServiceClient.Web.fb_kr);
                    }
                    else
                    {
                        WebviewPlugin.Load(OBBEVOServiceClient.Web.fb_en);
                    }
                    PritevioPlatform.GetQuestsController().RefreshQuestList();
                    Messenger.Broadcast("OnChangePointValue");
                }
                break;
            case PageType.webview_insta:
                {
                    PlayerPrefs.SetInt(PageType.webview_insta.ToString(), 1);
                    if (Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language == "kr")
                    {
                        WebviewPlugin.Load(OBBEVOServiceClient.Web.insta_kr);
                    }
                    else
                    {
                        WebviewPlugin.Load(OBBEVOServiceClient.Web.insta_en);
                    }
                    PritevioPlatform.GetQuestsController().RefreshQuestList();
                    Messenger.Broadcast("OnChangePointValue");
                }
                break;

            // Every report page opens the parent menu; the level and stat sub-pages do nothing
            // more.
            case PageType.report_main:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;

            // The coroutine is started by name, so its card selection happens 0.2 seconds after
            // OnSelectParent rather than in the same frame.
            case PageType.report_card:
                {
                    Linker.headerController.OnSelectParent();
                    StartCoroutine("WaitForSecLearningCard");

                }
                break;

            // This coroutine selects the learning section through OnClickLearning, while
            // report_card's coroutine calls OnClickCard.
            case PageType.report_report:
                {
                    Linker.headerController.OnSelectParent();
                    
                    StartCoroutine("WaitForSecReportCard");
                }
                break;

            case PageType.report_report_lv1:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;
            case PageType.report_report_lv2:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;
            case PageType.report_report_lv3:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;
            case PageType.report_report_lv4:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;

            case PageType.report_stat:
                {
                    Linker.headerController.OnSelectParent();
                    StartCoroutine("WaitForSecStatistics");
                }
                break;

            case PageType.report_stat_time:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;
            case PageType.report_stat_play:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;
            case PageType.report_stat_word:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;
            case PageType.report_stat_rank:
                {
                    Linker.headerController.OnSelectParent();
                }
                break;

            // Step and objective pages act on strId directly, with no tab switch or delay.
            case PageType.step_info:
                {
                    CallStepInfo(strId);
                }
                break;

            case PageType.objective_step:
                {
                    CallStepObjective(strId);
                }
                break;

            // Both forcing cases first open the episode's step view, then hand the episode id to
            // the main linker.
            case PageType.forcing_episode:
                {
                    ForcingEpisode(strId);
                }
                break;

            case PageType.forcing_episode_all:
                {
                    ForcingEpisodeAll(strId);
                }
                break;
        }
    }

    /// <summary>
    /// Non-members return before anything is shown. For members, it reads the currently selected
    /// profile's data and hands it to the modify popup with 0 as the second argument. Only then
    /// does it show that popup, so the popup is filled before it appears.
    /// </summary>
    public void EditProfileObject()
    {
        if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false) return;

        ProfileData profileData = PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileData(PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId());
        PopupProfileModify popup = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("Popup0_Profile_Child_Modify") as PopupProfileModify;
        popup.SetTargetProfileData(profileData, 0);

        PageModalController.Show("Popup0_Profile_Child_Modify", PageModalController.PageFlag.SingleTop);
    }

    /// <summary>
    /// Switches to tab 0, drags the main view to the step with the given arguments, waits one
    /// second, then opens that step's episode view.
    /// </summary>
    IEnumerator StepInfoCoroutine(string strId)
    {
        Linker.main.GetComponent<MainController>().SelectTap(0);
        Linker.main.DragAction(strId, false, 0f);

        yield return new WaitForSeconds(1.0f);

        CallStepInfo(strId);
    }

    /// <summary>
    /// Follows the same sequence as StepInfoCoroutine, then waits another 0.2 seconds before
    /// opening the learning-objective popup for the step.
    /// </summary>
    IEnumerator StepObjectiveCoroutine(string strId)
    {
        Linker.main.GetComponent<MainController>().SelectTap(0);
        Linker.main.DragAction(strId, false, 0f);

        yield return new WaitForSeconds(1.0f);

        CallStepInfo(strId);

        yield return new WaitForSeconds(0.2f);

        CallStepObjective(strId);
    }

    public void CallStepInfo(string stepId)
    {
        Linker.main.ShowEpisodeView(stepId);
    }

    /// <summary>
    /// Unlike the one-argument overload, this selects tab stepLv before showing the episode view.
    /// </summary>
    public void CallStepInfo(int stepLv, string stepId)
    {
        Linker.main.SelectTap(stepLv);
        Linker.main.ShowEpisodeView(stepId);
    }

    /// <summary>
    /// Shows the popup by its key, then picks the same key and casts the result to reset its view
    /// for stepId, so Show comes before the reset.
    /// </summary>
    public void CallStepObjective(string stepId)
    {
        StepCellData stepData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(stepId);

        PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_LearningObjective");

        PopupComponent target = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_LearningObjective");
        (target as PopupLearningObjective).ResetView(stepId);
    }

    public void RunEpisode(string epId)
    {

    }

    /// <summary>
    /// Maps the episode id to its step id, opens that step's view, then calls the linker's
    /// ForcingEpisode with the episode id.
    /// </summary>
    public void ForcingEpisode(string epId)
    {
        // 팝업을 내보낸다.
        string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epId);
        CallStepInfo(stepId);
        Linker.main.ForcingEpisode(epId);
    }

    /// <summary>
    /// Does the same step lookup as ForcingEpisode but ends with ForcingAllEpisodes.
    /// </summary>
    public void ForcingEpisodeAll(string epId)
    {
        // 팝업을 내보낸다.
        string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epId);
        CallStepInfo(stepId);
        Linker.main.ForcingAllEpisodes(epId);
    }

    /// <summary>
    /// After 0.2 seconds, looks up the parent modal by key, stores it in parent and selects the
    /// card section of its report UI.
    /// </summary>
    IEnumerator WaitForSecLearningCard()
    {
        yield return new WaitForSeconds(0.2f);
        parent = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Parent") as ModalParentMenu;
        parent.reportGob.GetComponent<ReportUIcontroller>().OnClickCard();
    }

    IEnumerator WaitForSecReportCard()
    {
        yield return new WaitForSeconds(0.2f);
        parent = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Parent") as ModalParentMenu;
        parent.reportGob.GetComponent<ReportUIcontroller>().OnClickLearning();
    }

    /// <summary>
    /// Same pattern as the other report coroutines, selecting the statistics section.
    /// </summary>
    IEnumerator WaitForSecStatistics()
    {
        yield return new WaitForSeconds(0.2f);
        parent = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Parent") as ModalParentMenu;
        parent.reportGob.GetComponent<ReportUIcontroller>().OnClickStatics();
    }
}
