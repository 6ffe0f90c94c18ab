/*
 * Builds custom-dimension sets and hands screen views and events to GALog, either through the
 * parameter-based SendScreen and SendEvent or through the chainable LogSet builder from
 * CreateBuilder. Both paths use the same slot numbers: 1 user type, 2 login status, 3 screen
 * referrer, 4 episode, 5 step, 6 base screen, 7 check-in day, 8 mission, 9 product, and 10 a free
 * value on the builder only. The static ScreenReferrer remembers the last screen sent, so each
 * screen log names the previous one in slot 3 unless a referrer is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class GASendLog
{
    /// <summary>
    /// Optional hook that PopupCloseCallBackLog runs on the main scene once no popup or page modal
    /// is open; while null, nothing is sent there.
    /// </summary>
    public static CallbackLog PreSendLog;

    /// <summary>
    /// Name of the last screen sent by either path; it is empty until the first screen log and is
    /// the default for slot 3.
    /// </summary>
    private static string ScreenReferrer = string.Empty;

    public static LogSet CreateBuilder()
    {
        LogSet newLog = new LogSet();
        return newLog;
    }

    public static string GetBaseScreen()
    {
        return ScreenReferrer;
    }

    /// <summary>
    /// An argument left as an empty string leaves its slot unset, and none may be null because each
    /// is tested through Length. Slot 3 takes screenReferrer when given and otherwise the previous
    /// screen, and isSplash skips the user-type slot. After sending, screenName becomes the
    /// referrer for the next screen.
    /// </summary>
    public static void SendScreen(string screenName, string Episode_ID = "", string Step_ID = "", string Base_Screen = "", string Check_In_Day = "", string Mission_ID = "", string Product_ID = "", string screenReferrer = "", bool isSplash = false)
    {
        GACustomDimensionDataSet temp = new GACustomDimensionDataSet();
        if(isSplash == false)
        {
            temp.AddDimension(1, GetUserType());
        }
        temp.AddDimension(2, GetLoginStatus());
        if (screenReferrer.Length > 0)
        {
            temp.AddDimension(3, screenReferrer);
        }
        else
        {
            temp.AddDimension(3, ScreenReferrer);
        }
        if(Episode_ID.Length > 0)
        {
            temp.AddDimension(4, Episode_ID);
        }
        if(Step_ID.Length > 0)
        {
            temp.AddDimension(5, Step_ID);
        }
        if (Base_Screen.Length > 0)
        {
            temp.AddDimension(6, Base_Screen);
        }
        if (Check_In_Day.Length > 0)
        {
            temp.AddDimension(7, Check_In_Day);
        }
        if (Mission_ID.Length > 0)
        {
            temp.AddDimension(8, Mission_ID);
        }
        if (Product_ID.Length > 0)
        {
            temp.AddDimension(9, Product_ID);
        }

        GALog.SetScreenWithCustomDimensions(screenName, temp);
        ScreenReferrer = screenName;
    }

    public static void SendEvent(GATYPE.EVENT.LABEL eventLabel, string Episode_ID = "", string Step_ID = "", string Base_Screen = "", string Check_In_Day = "", string Mission_ID = "", string Product_ID = "", bool isSplash = false)
    {
        GACustomDimensionDataSet temp = new GACustomDimensionDataSet();
        int labelInt = (int)eventLabel;
        // Truncating division splits the label into its hundreds and tens: a label of 1234 gives
        // category 1200 and action 1230, and each becomes the matching enum member's name, or just
        // the number when no member has that value.
        int categoryInt = (labelInt / 100) * 100;
        int actionInt = (labelInt / 10) * 10;
        string categoryStr = ((GATYPE.EVENT.CATEGORY)categoryInt).ToString();
        string actionStr = ((GATYPE.EVENT.ACTION)actionInt).ToString();
        if (isSplash == false)
        {
            temp.AddDimension(1, GetUserType());
        }
        temp.AddDimension(2, GetLoginStatus());
        if (Episode_ID.Length > 0)
        {
            temp.AddDimension(4, Episode_ID);
        }
        if (Step_ID.Length > 0)
        {
            temp.AddDimension(5, Step_ID);
        }
        if (Base_Screen.Length > 0)
        {
            temp.AddDimension(6, Base_Screen);
        }
        if (Check_In_Day.Length > 0)
        {
            temp.AddDimension(7, Check_In_Day);
        }
        if (Mission_ID.Length > 0)
        {
            temp.AddDimension(8, Mission_ID);
        }
        if (Product_ID.Length > 0)
        {
            temp.AddDimension(9, Product_ID);
        }
        GALog.SetEventWithCustomDimensions(categoryStr, actionStr, eventLabel.ToString(), temp);
    }

    private static string GetUserType()
    {
        // An empty history means free; the first entry paid with CASH returns cash at once, and a
        // non-empty history with no CASH entry yields heart.
        List<BuyHistoryData> temp = PritevioPlatform.BuyManager.GetCurrentBuyHistoryList();
        if (temp.Count <= 0)
        {
            return "free";
        }
        string _type = "free";
        for (int i = 0; i < temp.Count; i += 1)
        {
            if (temp[i].payMethod == "CASH")
            {
                return "cash";
            }
            else
            {
                _type = "heart";
            }
        }
        return _type;
    }

    private static string GetLoginStatus()
    {
        // Guest membership is checked before the sign-up path, so a guest is logged as guest
        // whatever path is recorded; any path other than the three named ones is also logged as
        // guest.
        if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
        {
            //비회원
            return "guest";
        }
        if (PritevioPlatform.GetAccountManager().GetSignPathType().Equals("facebook"))
        {
            //페이스북 유저
            return "fb";
        }
        else if (PritevioPlatform.GetAccountManager().GetSignPathType().Equals("google"))
        {
            //구글 유저
            return "google";
        }
        else if (PritevioPlatform.GetAccountManager().GetSignPathType().Equals("slp"))
        {
            //통합계정 유저
            return "member";
        }
        //지원하지 않는 계정임 - 명시 되어있지 않은 모든 계정은 비회원으로 로깅
        Debug.Log("ConstAccountInfo.signupPath == null : guest");
        return "guest";
    }

    public static void PopupCloseCallBackLog()
    {
        // Logs only the topmost open layer: a regular popup wins over a page modal, and the
        // PreSendLog hook runs only when neither is open and the loaded platform scene is the main
        // one.
        if (PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().GetPopupCount() > 0)
        {
            PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().GetCurrentPopup().SendPopupLog();
            return;
        }
        if (PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().GetPopupCount() > 0)
        {
            PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().GetCurrentPopup().SendPopupLog();
            return;
        }
        if (PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            if(Application.loadedLevelName == "Obbevo_Main_Scene" && GASendLog.PreSendLog != null)
            {
                GASendLog.PreSendLog();
            }
        }
    }

    public delegate void CallbackLog();
    /// <summary>
    /// Chainable builder that gathers dimensions in its own set until SendScreenLog or SendEventLog
    /// hands them to GALog; each setter writes one slot.
    /// </summary>
    public class LogSet
    {
        GACustomDimensionDataSet dimensionData = new GACustomDimensionDataSet();
        GATYPE.EVENT.LABEL eventLabel;
        /// <summary>
        /// Set once SetScreenReferrer runs, so SendScreenLog keeps that explicit referrer instead
        /// of filling slot 3 from the last screen.
        /// </summary>
        bool isScreenReferrer;

        string screenName = string.Empty;

        public LogSet SetScreenName(string _screenName)
        {
            screenName = _screenName;
            return this;
        }

        public LogSet SetEventLabel(GATYPE.EVENT.LABEL _eventLabel)
        {
            eventLabel = _eventLabel;
            return this;
        }

        public LogSet SetUserType()
        {
            dimensionData.AddDimension(1, GetUserType());
            return this;
        }

        public LogSet SetLoginStatus()
        {
            dimensionData.AddDimension(2, GetLoginStatus());
            return this;
        }

        public LogSet SetScreenReferrer(string _screenReferrer)
        {
            isScreenReferrer = true;
            dimensionData.AddDimension(3, _screenReferrer);
            return this;
        }

        public LogSet SetEpisodeID(string episode_ID)
        {
            dimensionData.AddDimension(4, episode_ID);
            return this;
        }

        /// <summary>
        /// Returns nothing, so unlike the other setters it must end a chain or stand as its own
        /// statement.
        /// </summary>
        public void SetStepID(string step_ID)
        {
            dimensionData.AddDimension(5, step_ID);
        }

        public LogSet SetBaseScreen(string base_Screen)
        {
            dimensionData.AddDimension(6, base_Screen);
            return this;
        }

        public LogSet SetCheckInDay(string check_In_Day)
        {
            dimensionData.AddDimension(7, check_In_Day);
            return this;
        }

        public LogSet SetMissionID(string mission_ID)
        {
            dimensionData.AddDimension(8, mission_ID);
            return this;
        }

        public LogSet SetProductID(string product_ID)
        {
            dimensionData.AddDimension(9, product_ID);
            return this;
        }

        public LogSet SetValue(string value)
        {
            dimensionData.AddDimension(10, value);
            return this;
        }

        public void SendScreenLog()
        {
            SetUserType();
            SetLoginStatus();
            if (isScreenReferrer == false)
            {
                dimensionData.AddDimension(3, ScreenReferrer);
            }
            GALog.SetScreenWithCustomDimensions(screenName, dimensionData);
            // Updating the shared referrer here means the next screen from either path reports
            // this one in slot 3.
            ScreenReferrer = screenName;
        }

        public void SendEventLog()
        {
            // Unlike SendScreenLog, nothing fills slot 3 here and the shared referrer is left
            // unchanged.
            SetUserType();
            SetLoginStatus();
            int labelInt = (int)eventLabel;
            int categoryInt = (labelInt / 100) * 100;
            int actionInt = (labelInt / 10) * 10;
            string categoryStr = ((GATYPE.EVENT.CATEGORY)categoryInt).ToString();
            string actionStr = ((GATYPE.EVENT.ACTION)actionInt).ToString();
            GALog.SetEventWithCustomDimensions(categoryStr, actionStr, eventLabel.ToString(), dimensionData);
        }
    }
}
