/*
 * Holds the table data types and the controllers that load them in a Unity app.
 * TableDataManager.Parsing runs each controller's parser in a fixed order. It loads product data
 * last, either from a remote XML download or from the local table, and broadcasts
 * "OnTableDataPrepared" once that step ends. SequenceData, SequenceStepData and
 * SequenceEpisodeData form a level, step and episode tree, built from XML by nested parse calls.
 * Event popup data is checked against account, purchase and PlayerPrefs state and against a date
 * window. EventListDataController filters event XML, then fetches any banner textures missing from
 * the image pool in coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

/// <summary>
/// One name/value condition of an event popup; the value is a boolean in text form that the named
/// platform state must equal.
/// </summary>
public class EventPopupConditionData
{
    public string conditionName;
    public string conditionValue;

    public EventPopupConditionData()
    {

    }

    /// <summary>
    /// Rewrites "0" and "1" in place to "False" and "True", so later calls see the text form, then
    /// compares bool.Parse of the value with the state picked by conditionName. An unknown name
    /// returns false, and a value bool.Parse can't read throws FormatException. Example: name
    /// "login" with value "1" becomes "True" and holds only for an account that is not a guest id
    /// member.
    /// </summary>
    public bool IsCheckCondition()
    {
        if (this.conditionValue == "0")
        {
            this.conditionValue = "False";
        }
        else if (this.conditionValue == "1")
        {
            this.conditionValue = "True";
        }

        switch (this.conditionName)
        {
            case "login":
                // Login state is the negation of IsGuestIdMember, so value true matches non-guest
                // accounts and false matches guests.
                if (bool.Parse(this.conditionValue) == !PritevioPlatform.GetAccountManager().IsGuestIdMember())
                {
                    return true;
                }
                return false;
            case "purchase_history":
                if (bool.Parse(this.conditionValue) == PritevioPlatform.BuyManager.BuyHistoryController.IsHaveOncePurchase())
                {
                    return true;
                }
                return false;
            case "purchase_lifetime":
                if (bool.Parse(this.conditionValue) == PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser())
                {
                    return true;
                }
                return false;
            case "add_profile":
                bool addProfile = false;
                // More than one profile counts as an added profile. With 0 or 1 profiles the state
                // is false, so a value of "0" holds; with 2 profiles a value of "1" holds.
                if (PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount() <= 1)
                {
                    addProfile = false;
                }
                else
                {
                    addProfile = true;
                }

                if (bool.Parse(this.conditionValue) == addProfile)
                {
                    return true;
                }
                return false;
            case "check_report":
                bool checkReport = false;
                // Any nonzero stored int reads as true; a missing key falls back to 0 and reads as
                // false.
                int intCheckReport = PlayerPrefs.GetInt("CHECK_REPORT", 0);
                if (intCheckReport == 0)
                {
                    checkReport = false;
                }
                else
                {
                    checkReport = true;
                }

                if (bool.Parse(this.conditionValue) == checkReport)
                {
                    return true;
                }
                return false;
            case "check_playgame":
                bool checkPlayGame = false;
                // Same rule as the report flag: a nonzero stored int is true, and a missing key
                // gives 0, which is false.
                int intCheckPlayGame = PlayerPrefs.GetInt("CHECK_PLAY_GAME", 0);
                if (intCheckPlayGame == 0)
                {
                    checkPlayGame = false;
                }
                else
                {
                    checkPlayGame = true;
                }

                if (bool.Parse(this.conditionValue) == checkPlayGame)
                {
                    return true;
                }
                return false;
            // Unrecognised names fail, which makes IsCheckConditionValue return false for any
            // popup that lists one.
            default:
                return false;
        }
    }
}

/// <summary>
/// Settings for one event popup: image, date window, buttons and the platform-state conditions that
/// must all hold.
/// </summary>
public class EventPopupData
{
    public string invisiblePopupEnable;
    public string condition;
    public string expirationDate;

    public string imgId;
    public string imageUrl;
    public int invisiblePopupDay;

    /// <summary>
    /// Stays null until SetEventpopupButtonEvent allocates it; GetButtonCount treats null as zero
    /// buttons.
    /// </summary>
    public EventpopupButtonEvent[] buttonEventBundle;

    public System.Collections.Generic.List<EventPopupConditionData> platformStateConditionList = new System.Collections.Generic.List<EventPopupConditionData>();

    public EventPopupData()
    {

    }

    /// <summary>
    /// A bundle that was never allocated counts as 0 buttons, so callers can loop without a null
    /// check.
    /// </summary>
    public int GetButtonCount()
    {
        if (this.buttonEventBundle != null)
        {
            return this.buttonEventBundle.Length;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Replaces any existing bundle with `number` freshly constructed buttons. A value of 0 gives
    /// an empty array, and a negative number throws OverflowException from the array allocation.
    /// </summary>
    public void SetEventpopupButtonEvent(int number)
    {
        this.buttonEventBundle = new EventpopupButtonEvent[number];
        for (int i = 0; i < this.buttonEventBundle.Length; ++i)
        {
            this.buttonEventBundle[i] = new EventpopupButtonEvent();
        }
    }

    /// <summary>
    /// Logical AND over all conditions that stops at the first failing one. An empty list returns
    /// true.
    /// </summary>
    public bool IsCheckConditionValue()
    {
        foreach(EventPopupConditionData conditionData in this.platformStateConditionList)
        {
            if (conditionData.IsCheckCondition())
            {
                continue;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Expects "start,end", each read by DateTime.Parse, and accepts the current platform time when
    /// it is at or between both ends. An empty string means no window and returns true. Text
    /// without a comma throws IndexOutOfRangeException at array[1]. An end given without a time
    /// parses as midnight, so later moments of that day fall outside the window.
    /// </summary>
    public bool IsCheckExpirationDate(string date)
    {
        if (date == string.Empty)
        {
            Debug.Log("IsCheckExpirationDate 빈문자열");
            return true;
        }
        // The two-slot array is immediately replaced by the array Split returns; only its first
        // two elements are read.
        string[] array = new string[2];
        array = date.Split(',');

        string startDateStr = array[0];
        string endDateStr = array[1];

        //플랫폼의 현재 날짜
        DateTime curDateTime = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();

        //file 에 설정한 날짜
        DateTime startDateTime = DateTime.Parse(startDateStr);
        DateTime endDateTime = DateTime.Parse(endDateStr);

        // CompareTo is negative when the current time is before the start and positive when it is
        // after the end; equal times pass both checks.
        int startDatePoint = curDateTime.CompareTo(startDateTime);

        int endPoint = curDateTime.CompareTo(endDateTime);

        if (startDatePoint < 0)
        {
            return false;
        }
        if (endPoint > 0)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Action and layout settings for one popup button.
/// </summary>
public class EventpopupButtonEvent
{
    public string actionType; //액션일종의 타입
    public string action; //실제 발생되는 action
    public string actionDetail; 
    public string stringId; 

    public int buttonSizeWidth;
    public float buttonPosX;
    public string buttonColorStr;

    public EventpopupButtonEvent()
    {

    }

    /// <summary>
    /// Reads buttonColorStr as "r,g,b" with each channel 0–255 and divides by 255 into Unity's 0–1
    /// range, with alpha fixed at 1. Example: "255,128,0" gives (1, about 0.502, 0, 1). Fewer than
    /// three parts throws, and any extra parts are ignored.
    /// </summary>
    public Color ParseColorStr()
    {
        string[] bundle = this.buttonColorStr.Split(',');
        Color buttonColor = new Color(float.Parse(bundle[0]) / 255, float.Parse(bundle[1]) / 255, float.Parse(bundle[2]) / 255, 1.0f);
        return buttonColor;
    }
}

/// <summary>
/// One mission row; GetSpriteNameByCode turns an icon code name into a sprite name.
/// </summary>
public class MissionData
{
    /// <summary>
    /// Indexed by the numeric value of ImgNameCode, so the order here must match the enum; there
    /// are 21 names for 21 enum members.
    /// </summary>
    private string[] imgNameArray = {
                                         /*0*/"icon_heart_00",
                                         /*1*/"icon_heart_01",
                                         /*2*/"icon_heart_02",
                                         /*3*/"icon_heart_03",
                                         /*4*/"icon_heart_04",
                                         /*5*/"icon_heart_05",
                                         /*6*/"icon_heart_06",
                                         /*7*/"icon_heart_07",
                                         /*8*/"icon_heart_08",
                                         /*9*/"icon_heart_09",
                                         /*10*/"icon_heart_10",
                                         /*11*/"icon_heart_11",
                                         /*12*/"icon_heart_12",
                                         /*13*/"icon_heart_13",
                                         /*14*/"icon_heart_14",
                                         /*15*/"icon_heart_15",
                                         /*16*/"icon_heart_16",
                                         /*17*/"icon_heart_17",
                                         /*18*/"icon_heart_18",
                                         /*19*/"icon_heart_19",
                                         /*20*/"icon_heart_20",
                                 };

    public string quest_ID { get; set; }
    public string viewType { get; set; }
    public string duplicateType { get; set; }
    public string rewardType { get; set; }
    public string reward { get; set; }
    public string stringKey { get; set; }
    public string iconCode { get; set; }
    public string link { get; set; }
    public string linkParam { get; set; }

    /// <summary>
    /// Enum.IsDefined with a string matches member names exactly and case-sensitively, so a numeric
    /// string is not accepted. Example: "ms_buy" is member 7 and maps to "icon_heart_07". An
    /// unknown code returns null.
    /// </summary>
    public string GetSpriteNameByCode(string imgCode)
    {
        if (Enum.IsDefined(typeof(ImgNameCode), imgCode))
        {
            ImgNameCode cimgNameCode = (ImgNameCode)Enum.Parse(typeof(ImgNameCode), imgCode);

            return this.imgNameArray[(int)cimgNameCode];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Member values run from 0 upward one by one and serve as array indexes into imgNameArray.
    /// </summary>
    [Flags]
    public enum ImgNameCode
    {
        ms_write = 0,
        ms_kidadd,
        ms_kidwrite,
        ms_ep,
        ms_event,
        ms_checkin,
        ms_sns,
        ms_buy,
        ms_card,
        ms_lv1report,
        ms_lv2report,
        ms_lv3report,
        ms_lv4report,
        ms_playtime,
        ms_noplay,
        ms_novoca,
        ms_rank,
        ms_dla1,
        ms_dla2,
        ms_dla3,
        ms_obbevo
    }
}

/// <summary>
/// A struct, so assigning or passing it copies the fields, and SetParsingSuccess on a copy leaves
/// the original unchanged.
/// </summary>
public struct MoreAppsData
{
    public string moreapps_id;
    public string moreapps_level;
    public string moreapps_title;
    public string moreapps_fulltitle;
    public string moreapps_minititle;
    public string moreapps_linebreak;
    public string moreapps_age;
    public string moreapps_headline;
    public string moreapps_link;

    public string moreapps_PackageName;
    public string moreapps_StoreURL_IOS;
    public string moreapps_StoreURL_Android;
    public string moreapps_campaign_utm_source;

    public string moreapps_FBURL;
    public string moreapps_InstaURL;

    public string moreapps_categoryCard_order;

    /// <summary>
    /// SetParsingSuccess writes parsingSuccess only while checkOnce is false and then sets
    /// checkOnce. A default-initialised value starts with checkOnce false; this constructor starts
    /// it true.
    /// </summary>
    private bool parsingSuccess;
    private bool checkOnce;

    /// <summary>
    /// Sets every text field to an empty string rather than null and marks parsing as not
    /// successful.
    /// </summary>
    public MoreAppsData(string parsingError)
    {
        this.moreapps_id = string.Empty;
        this.moreapps_level = string.Empty;
        this.moreapps_title = string.Empty;
        this.moreapps_fulltitle = string.Empty;
        this.moreapps_minititle = string.Empty;
        this.moreapps_linebreak = string.Empty;
        this.moreapps_age = string.Empty;
        this.moreapps_headline = string.Empty;
        this.moreapps_link = string.Empty;

        this.moreapps_PackageName = string.Empty;
        this.moreapps_StoreURL_IOS = string.Empty;
        this.moreapps_StoreURL_Android = string.Empty;
        this.moreapps_campaign_utm_source = string.Empty;

        this.moreapps_FBURL = string.Empty;
        this.moreapps_InstaURL = string.Empty;

        this.moreapps_categoryCard_order = string.Empty;

        this.parsingSuccess = false;
        this.checkOnce = true;
    }


    //-----TrackingSource 추가

    public string GetStoreUrlWithTrackingSource(string utmSource) {
        PDebug.Log("TrackingSource : " + moreapps_PackageName + "&referrer=utm_source%3D" + utmSource);
        return this.moreapps_PackageName + "&referrer=utm_source%3D" + utmSource;
    }

    /// <summary>
    /// Returns the Android store URL whatever the runtime platform is.
    /// </summary>
    public string GetStoreUrl()
    {
        return this.moreapps_StoreURL_Android;
        
    }



    public void SetParsingSuccess(bool success)
    {
        if (checkOnce == false)
        {
            this.parsingSuccess = success;
            this.checkOnce = true;
        }

    }

    public bool IsParsingSuccess()
    {
        return this.parsingSuccess;
    }
}

/// <summary>
/// One in-app product record; arrays start null and must be set before use.
/// </summary>
public class InAppProductData
{
    public string id;
    public int type;
    public string os;
    public bool isUse;
    public string title;

    public int period;
    public string periodType;
    public string usingUnit;

    public string[] levelArr;

    public string[] levelIdBundle;
    public string[] episodeIdBundle;

    public string[] paymentArr;
    public float payCash;
    public int point;
    public DateTime startDate;
    public DateTime endDate;

    /// <summary>
    /// startDate and endDate are not assigned here, so they keep default(DateTime).
    /// </summary>
    public InAppProductData()
    {
        this.id = string.Empty;
        this.type = 0;
        this.os = string.Empty;
        this.isUse = false;
        this.title = string.Empty;
        this.period = 0;
        this.periodType = string.Empty;
        this.usingUnit = string.Empty;
        this.levelArr = null;

        this.levelIdBundle = null;
        this.episodeIdBundle = null;

        this.paymentArr = null;
        this.payCash = 0;
        this.point = 0;

    }
}
/// <summary>
/// One level's ordered steps. The bundle is null until ParsingStepXML runs, and every lookup below
/// indexes it, so calling them first throws NullReferenceException.
/// </summary>
public struct SequenceData
{
    public string level_id { get; set; }

    private SequenceStepData[] sequenceStepDataBundle;

    /// <summary>
    /// Creates one SequenceStepData per node, in node order. Each node needs an "id" attribute and
    /// an "episodes" child; a missing attribute or child ends in NullReferenceException.
    /// </summary>
    public void ParsingStepXML(XmlNodeList stepXml) {
        this.sequenceStepDataBundle = new SequenceStepData[stepXml.Count];

        for (int i = 0; i < stepXml.Count; ++i)
        {
            XmlNode stepNode = stepXml[i];
            XmlNode episodeNode = stepNode.SelectSingleNode("episodes");

            SequenceStepData info;
            // info is a local struct. Storing it in the array copies it, so the copy is made only
            // after id and episodes are filled in.
            info = new SequenceStepData();
            
            info.id = stepNode.Attributes.GetNamedItem("id").Value;
            
            info.ParsingEpisodeXML(episodeNode);

            this.sequenceStepDataBundle[i] = info;
        }
    }

    /// <summary>
    /// Returns a new array, so callers can't replace entries of the stored one. The struct elements
    /// still share their inner episode arrays.
    /// </summary>
    public SequenceStepData[] GetStepDataBundle()
    {
        SequenceStepData[] bundle = new SequenceStepData[this.sequenceStepDataBundle.Length];
        this.sequenceStepDataBundle.CopyTo(bundle, 0);
        return bundle;
    }

    /// <summary>
    /// Linear search returning the first step with a matching id. No match returns default, with a
    /// null id and a null episode bundle.
    /// </summary>
    public SequenceStepData GetStepData(string stepId)
    {
        for (int i = 0; i < this.sequenceStepDataBundle.Length; ++i) {
            SequenceStepData data = this.sequenceStepDataBundle[i];
            if (data.id == stepId) {
                return data;
            }
        }
        return default(SequenceStepData);
    }

    /// <summary>
    /// Only an index at or past the end returns default; other indexes read the array directly.
    /// </summary>
    public SequenceStepData GetStepData(int idx)
    {
        if (idx >= this.sequenceStepDataBundle.Length)
        {
            return default(SequenceStepData);
        }
        else
        {
            return this.sequenceStepDataBundle[idx];
        }
    }

    /// <summary>
    /// Asks each step for the episode and compares the returned id. A step without the episode
    /// returns default, whose null id doesn't equal a non-null epId.
    /// </summary>
    public bool ContainsEpisode(string epId)
    {
        for (int i = 0; i < this.sequenceStepDataBundle.Length; ++i)
        {
            if (this.sequenceStepDataBundle[i].GetEpisodeData(epId).episode_id == epId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the id of the first step that holds the episode, or null when none does.
    /// </summary>
    public string GetStepIdAtEpisodeId(string epId)
    {
        for (int i = 0; i < this.sequenceStepDataBundle.Length; ++i)
        {
            if (this.sequenceStepDataBundle[i].GetEpisodeData(epId).episode_id == epId)
            {
                return this.sequenceStepDataBundle[i].id;
            }
        }
        return null;
    }
}

/// <summary>
/// One episode slot in a sequence step, identified only by episode_id.
/// </summary>
public struct SequenceEpisodeData
{
    public string episode_id { get; set; }

    /// <summary>
    /// Computed on every read through the account, profile and play-history chain. Learning
    /// progress is checked first, and local play history is consulted only when it is false, so the
    /// result is true if either source says true.
    /// </summary>
    public bool isProgress
    {
        get
        {
            bool learningProgress = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetLearningProgress(this.episode_id);
            
            if (learningProgress != false)
            {
                return learningProgress;
            }

            return PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetLocalPlayHistoryData(this.episode_id);
        }
    }

    //샘플데이터를 이용한 Progress Bar
    public bool isSampleDataProgress() {
        int val = UnityEngine.Random.Range(0, 2);
        if (val == 0) {
            return true;
        }
        return false;
    }
}

/// <summary>
/// One step of a sequence with its ordered episodes; the episode bundle is null until
/// ParsingEpisodeXML runs.
/// </summary>
public struct SequenceStepData
{
    public string id { get; set; }

    private SequenceEpisodeData[] sequenceEpisodeDataBundle;

    /// <summary>
    /// Takes direct "episode" children in document order and uses each one's untrimmed InnerText as
    /// the episode id. A null root throws NullReferenceException.
    /// </summary>
    public void ParsingEpisodeXML(XmlNode episodeRootXml) {
        XmlNodeList episodeList = episodeRootXml.SelectNodes("episode");

        this.sequenceEpisodeDataBundle = new SequenceEpisodeData[episodeList.Count];
        for (int i = 0; i < episodeList.Count; ++i) {
            SequenceEpisodeData info;
            info = new SequenceEpisodeData();

            info.episode_id = episodeList[i].InnerText;

            this.sequenceEpisodeDataBundle[i] = info;
        }
    }

    /// <summary>
    /// Returns a copy of the array, so callers can't swap entries in the stored bundle.
    /// </summary>
    public SequenceEpisodeData[] GetSequenceEpisodeDataBundle()
    {
        SequenceEpisodeData[] sequenceEpisodeDataBundleCopy = new SequenceEpisodeData[this.sequenceEpisodeDataBundle.Length];
        this.sequenceEpisodeDataBundle.CopyTo(sequenceEpisodeDataBundleCopy, 0);
        return sequenceEpisodeDataBundleCopy;
    }

    /// <summary>
    /// Returns the first match, or a default value with a null episode_id when none matches.
    /// </summary>
    public SequenceEpisodeData GetEpisodeData(string epId)
    {
        for (int i = 0; i < this.sequenceEpisodeDataBundle.Length; ++i)
        {
            SequenceEpisodeData data = this.sequenceEpisodeDataBundle[i];
            if (data.episode_id == epId)
            {
                return data;
            }
        }
        return default(SequenceEpisodeData);
    }

    /// <summary>
    /// Only an index at or past the end returns default; other indexes read the array directly.
    /// </summary>
    public SequenceEpisodeData GetEpisodeData(int idx)
    {
        if (idx >= this.sequenceEpisodeDataBundle.Length)
        {
            return default(SequenceEpisodeData);
        }
        else
        {
            return this.sequenceEpisodeDataBundle[idx];
        }
    }
}

/// <summary>
/// Plain holder for one step's id, title and headline.
/// </summary>
public class StepData
{
    public StepData()
    {

    }
     public string step_id { get; set; }

    public string step_title { get; set; }

    public string step_headline { get; set; }
}

/// <summary>
/// Owns one instance of each table controller for its whole lifetime; the getters hand out those
/// same instances, not copies.
/// </summary>
public class TableDataManager : MonoBehaviour
{
    private EpisodeDataController epDataController = new EpisodeDataController();
    private StepDataController stepDataController = new StepDataController();
    private SequenceDataController sequenceDataController = new SequenceDataController();

    private ShopDataController shopDataController = new ShopDataController();
    private ProductDataController productDataController = new ProductDataController();

    private EventPopupDataController eventDataController = new EventPopupDataController();

    private ContentsDataController contentsDataController = new ContentsDataController();

    private MissionDataController missionDataController = new MissionDataController();

    private PromotionDataController promotionDataController = new PromotionDataController();

    private EventListDataController eventListDataController = new EventListDataController();

    private ApiOptionDataController apiOptionDataController = new ApiOptionDataController();

    private CouponUIDataController couponUIDataController = new CouponUIDataController();

    private CouponStringTableController couponStringTableController = new CouponStringTableController();

    public bool successProductDataLoad;

    /// <summary>
    /// Options are parsed first, then episodes, steps, sequences, missions, shop and coupon UI,
    /// with products last because that step may wait on a download. Both product branches end in
    /// OnFinishDataInit, so "OnTableDataPrepared" is sent only after products are parsed. The
    /// contents, promotion, event popup, event list and coupon string controllers are not parsed
    /// here.
    /// </summary>
    public void Parsing()
    {
        this.apiOptionDataController.Parsing();

        this.epDataController.Parsing();
        this.stepDataController.Parsing();
        this.sequenceDataController.Parsing();
        this.missionDataController.Parsing();

        // Shop data is cleared once, then the regular and event shop node paths are parsed in turn
        // into the same controller.
        this.shopDataController.ClearData();
        this.shopDataController.Parsing("root/shop_data/shop");
        this.shopDataController.Parsing("root/shop_data/event_shop");
        
        MoreAppsDataController.SetMoreAppsDataController();

        this.couponUIDataController.Parsing();

        // With network access the product table comes from the remote XML; without it the local
        // table is parsed synchronously.
        if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
        {
            ProductXmlLoad();
        }
        else
        {
            this.productDataController.Parsing(string.Empty);//로컬 테이블 파싱
            OnFinishDataInit();
        }
    }

    /// <summary>
    /// The result arrives later in OnProductXmlLoadComplete, so Parsing returns before product data
    /// is ready in this branch.
    /// </summary>
    private void ProductXmlLoad()
    {
        HTTPXMLDataLoader ldrEventPopup = new HTTPXMLDataLoader();
        ldrEventPopup.Load(this, "https://cdn.eduapp.example/obbevo/data/product_obbevo.xml", OnProductXmlLoadComplete);
    }

    /// <summary>
    /// A failed download falls back to the local table, so the prepared signal is sent whether or
    /// not the load succeeds.
    /// </summary>
    private void OnProductXmlLoadComplete(HTTPXMLDataLoaderResult res)
    {
        if (res.complete)
        {
            this.productDataController.Parsing(res.xml.OuterXml);
            OnFinishDataInit();
        }
        else
        {
            this.productDataController.Parsing(string.Empty);//로컬 테이블 파싱
            OnFinishDataInit();
        }
        
    }

    public ApiOptionDataController GetApiOptionDataController()
    {
        return apiOptionDataController;
    }

    public EventPopupDataController GetEventPopupDataController()
    {
        return eventDataController;
    }

    public EventListDataController GetEventListDataController() {
        return eventListDataController;
    }

    /// <summary>
    /// Listeners waiting on "OnTableDataPrepared" learn here that all table parsing, including
    /// products, has finished.
    /// </summary>
    private void OnFinishDataInit()
    {
        Messenger.Broadcast("OnTableDataPrepared");
    }

    //
    // Getters 
    //
    public EpisodeDataController GetEpisodeDataController()
    {
        return epDataController;
    }

    public StepDataController GetStepDataController()
    {
        return stepDataController;
    }

    public SequenceDataController GetSequenceDataController()
    {
        return sequenceDataController;
    }

    public ShopDataController GetShopDataController()
    {
        return shopDataController;
    }

    public ProductDataController GetProductDataController()
    {
        return productDataController;
    }

    public ContentsDataController GetContentsDataController()
    {
        return contentsDataController;
    }

    public MissionDataController GetMissionDataController()
    {
        return missionDataController;
    }

    public PromotionDataController GetPromotionDataController()
    {
        return promotionDataController;
    }

    public CouponStringTableController GetCouponStringTableController()
    {
        return couponStringTableController;
    }

    public CouponUIDataController GetCouponUIDataController()
    {
        return couponUIDataController;
    }

    //
    // Getters (end)
    //
}

/// <summary>
/// Loads the episode table for the current language and keeps vocabulary and sentence totals across
/// all episodes.
/// </summary>
public class EpisodeDataController
{
    public EpisodeDataController()
    {
        // empty
    }

    /// <summary>
    /// Tries "episode_obbevo_" plus the current language, then the default language. If both are
    /// missing it returns null, and Parsing then throws on .text.
    /// </summary>
    public TextAsset GetTextAsset()
    {
        var ret = Pritevio.Obbevo.Resource.GetTextAsset("episode_obbevo_" + Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
        if (ret == null)
        {
            ret = Pritevio.Obbevo.Resource.GetTextAsset("episode_obbevo_" + OBBEVOServiceClient.defaultLanguage);
        }
        return ret;
    }

    /// <summary>
    /// Rebuilds the table and totals from scratch on each call. ep_id, ep_title, ep_free,
    /// ep_headline, ep_type, ep_summary and ep_objective1 are required, and a missing one throws
    /// NullReferenceException. Optional report fields become empty strings when absent. A duplicate
    /// ep_id keeps the first episode and logs the key.
    /// </summary>
    public void Parsing()
    {
        this.episodeDataTable.Clear();

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(GetTextAsset().text.Trim());

        this.totalVocaCount = 0;
        this.totalSentenceCount = 0;

        this.result = 0;
        this.resultSen = 0;

        XmlNodeList xmlNodeList = xml.SelectNodes("root/episode");
        foreach (XmlNode node in xmlNodeList)
        {
            EpisodeData temp;
            temp = new EpisodeData();

            temp.ep_id = node.SelectSingleNode("ep_id").InnerText;
            temp.ep_title = node.SelectSingleNode("ep_title").InnerText;
            temp.ep_free = node.SelectSingleNode("ep_free").InnerText;
            temp.ep_headline = node.SelectSingleNode("ep_headline").InnerText;

            temp.ep_type = node.SelectSingleNode("ep_type").InnerText;

            // Optional; when absent, ep_type_value keeps whatever EpisodeData gives it. Text that
            // isn't an integer makes int.Parse throw.
            if (node.SelectSingleNode("ep_type_value") != null) {
                temp.ep_type_value = int.Parse(node.SelectSingleNode("ep_type_value").InnerText);
            }

            temp.ep_summary = node.SelectSingleNode("ep_summary").InnerText;
            temp.ep_objective1 = node.SelectSingleNode("ep_objective1").InnerText;

            if (node.SelectSingleNode("ep_objective2") != null)
            {
                temp.ep_objective2 = node.SelectSingleNode("ep_objective2").InnerText;
            }

            if (node.SelectSingleNode("ep_objective3") != null)
            {
                temp.ep_objective3 = node.SelectSingleNode("ep_objective3").InnerText;
            }

            // Joins the three objectives with newlines, skipping null or empty ones. Example: "A",
            // missing, "C" gives "A" then "\nC". A newline is added before any non-empty second or
            // third objective, even when the first is empty.
            for (int i = 0; i < 3; ++i)
            {
                string objectiveString = string.Empty;

                if (i == 0)
                {
                    objectiveString = temp.ep_objective1;
                }
                else if (i == 1)
                {
                    objectiveString = temp.ep_objective2;
                }
                else
                {
                    objectiveString = temp.ep_objective3;
                }

                if (!string.IsNullOrEmpty(objectiveString))
                {
                    if (i != 0)
                    {
                        temp.ep_objecitve += "\n";
                    }
                    temp.ep_objecitve += objectiveString;
                }
            }

            if (node.SelectSingleNode("rpt_content") == null)
            {
                temp.rpt_content = string.Empty;
            }
            else
            {
                temp.rpt_content = node.SelectSingleNode("rpt_content").InnerText;
            }

            if (node.SelectSingleNode("rpt_voca") == null)
            {
                temp.rpt_voca = string.Empty;
            }
            else
            {
                temp.rpt_voca = node.SelectSingleNode("rpt_voca").InnerText;
            }

            if (node.SelectSingleNode("rpt_sentence") == null)
            {
                temp.rpt_sentence = string.Empty;
            }
            else
            {
                temp.rpt_sentence = node.SelectSingleNode("rpt_sentence").InnerText;
            }


            if (node.SelectSingleNode("rpt_song") == null)
            {
                temp.rpt_song = string.Empty;
            }
            else
            {
                // Song and phonics text is trimmed; the other report fields keep their whitespace.
                temp.rpt_song = node.SelectSingleNode("rpt_song").InnerText.Trim();
            }

            if (node.SelectSingleNode("rpt_phonics") == null)
            {
                temp.rpt_phonics = string.Empty;
            }
            else
            {
                temp.rpt_phonics = node.SelectSingleNode("rpt_phonics").InnerText.Trim();
            }


            if (node.SelectSingleNode("rpt_novoca") == null)
            {
                temp.rpt_novoca = string.Empty;
            }
            else
            {
                temp.rpt_novoca = node.SelectSingleNode("rpt_novoca").InnerText;
            }
            
            // TryParse sets result to 0 on failure, so an empty or non-numeric count adds nothing.
            // Example: "12" adds 12 to totalVocaCount.
            int.TryParse(temp.rpt_novoca, out result);
            totalVocaCount += result;
            
            if (node.SelectSingleNode("rpt_nosentence") == null)
            {
                temp.rpt_nosentence = string.Empty;
            }
            else
            {
                temp.rpt_nosentence = node.SelectSingleNode("rpt_nosentence").InnerText;
            }

            // Same rule for sentences: unreadable text adds 0 to totalSentenceCount.
            int.TryParse(temp.rpt_nosentence, out resultSen);
            totalSentenceCount += resultSen;
            
            if (node.SelectSingleNode("ep_activity") == null)
            {
                temp.ep_activity = string.Empty;
            }
            else
            {
                temp.ep_activity = node.SelectSingleNode("ep_activity").InnerText;
            }

            // The key is read from ep_id again and so equals temp.ep_id.
            string key = node.SelectSingleNode("ep_id").InnerText;
            EpisodeData value = temp;

            if (this.episodeDataTable.ContainsKey(key))
            {
                PDebug.Log("이미 가지고 있는 KEY : "+ key);
            }
            else
            {
                this.episodeDataTable.Add(key, value);
            }
        }
    }

    /// <summary>
    /// The table is created with the object, so this returns 0 only while it is empty.
    /// </summary>
    public int GetEpisodeDataCount()
    {
        if (this.episodeDataTable == null)
        {
            return 0;
        }
        return this.episodeDataTable.Count;
    }

    /// <summary>
    /// An unknown id returns a freshly constructed EpisodeData rather than null or an exception, so
    /// callers must check its fields to tell a miss.
    /// </summary>
    public EpisodeData GetEpisodeData(string epId)
    {
        EpisodeData value;
        value = new EpisodeData();
        
        if (this.episodeDataTable.ContainsKey(epId))
        {
            value = this.episodeDataTable[epId];
        }

        return value;
    }

    private Dictionary<string, EpisodeData> episodeDataTable = new Dictionary<string, EpisodeData>();
    
    public int totalVocaCount;
    public int totalSentenceCount;

    /// <summary>
    /// Scratch outputs for TryParse, kept as fields and reset at the start of Parsing.
    /// </summary>
    int result;
    int resultSen;
}

/// <summary>
/// Holds the event list XML, filters it into EventData entries and makes sure each entry's banner
/// texture is in the image pool.
/// </summary>
public class EventListDataController
{
    private string strXml;
    private Texture2D serverTex;

    private List<EventData> eventDataList = new List<EventData>();

    string localImgUrl = "http://ftp.eduapp.example/obbevo/res/shop_banner/";

    public EventListDataController()
    {
        // empty
    }
    
    /// <summary>
    /// Null or empty input is ignored, so the previously stored XML stays in place.
    /// </summary>
    public void SetEventXmlData(string _strXml)
    {
        if (string.IsNullOrEmpty(_strXml))
        {
            return;
        }

        this.strXml = _strXml.Trim();
    }

    /// <summary>
    /// Does nothing until XML has been stored; mono is the object that runs banner download
    /// coroutines.
    /// </summary>
    public void Parsing(MonoBehaviour mono)
    {
        if (string.IsNullOrEmpty(strXml))
        {
            return;
        }
        XmlParsing(strXml, mono);
    }

    /// <summary>
    /// Clears the list, then keeps only events whose platform, version, period and use flag pass.
    /// Each event needs "platform" and "version" attributes and "period" and "use" children, or
    /// NullReferenceException follows.
    /// </summary>
    private void XmlParsing(string textXml, MonoBehaviour mono)
    {
        eventDataList.Clear();

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(textXml);

        XmlNodeList xmlNodeList = xml.SelectNodes("data/event_list/event");
        if (xmlNodeList != null)
        {
            for (int count = 0; count < xmlNodeList.Count; count++)
            {
                XmlNode xmlNode = xmlNodeList[count];
                string runtimePlatform = xmlNode.Attributes.GetNamedItem("platform").Value.ToLower();
                string appVersion = xmlNode.Attributes.GetNamedItem("version").Value;
                // The attribute is lowercased but runtimePlatform is compared as stored. An event
                // is also skipped when CompareVersion of its version against the fixed string
                // returns a positive value.
                if (!runtimePlatform.Equals(Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().runtimePlatform) || OBBEVOServiceDataParser.CompareVersion(appVersion, "2.6.3") > 0)
                {
                    continue;
                }

                string periodString = xmlNode.SelectSingleNode("period").InnerText;
                if (!OBBEVOPeriodCheck.IsCheckPeriodDate(periodString))
                {
                    continue;
                }

                // bool.Parse accepts "true" or "false" in any letter case and throws on anything
                // else.
                bool isUsingEvent = bool.Parse(xmlNode.SelectSingleNode("use").InnerText);
                if (!isUsingEvent)
                {
                    continue;
                }

                EventData data = new EventData();

                // eventshop_id is optional. When present it needs a "use" attribute; when absent
                // the shop flag is false and the id empty.
                if (xmlNode.SelectSingleNode("eventshop_id") != null)
                {
                    data.isUseEventShop = bool.Parse(xmlNode.SelectSingleNode("eventshop_id").Attributes.GetNamedItem("use").Value);
                    data.eventShopId = xmlNode.SelectSingleNode("eventshop_id").InnerText;
                }
                else
                {
                    data.isUseEventShop = false;
                    data.eventShopId = string.Empty;
                }

                if (xmlNode.SelectSingleNode("shop_banner_url") != null)
                {
                    string localImgFileName = xmlNode.SelectSingleNode("shop_banner_url").Attributes.GetNamedItem("imageName").Value;
                    data.shopBannerImgName = OBBEVOImageCheck.GetImageName(localImgFileName);

                    string imgUrl = xmlNode.SelectSingleNode("shop_banner_url").InnerText;
                    data.shopBannerImgUrl = OBBEVOImageCheck.GetImageUrlByCountry(imgUrl);
                }
                
            // "popup" stores link_param as popupId. "gotopage" splits it on commas, taking the
            // first part as link and the second as linkParam only when there are exactly two
            // parts. Example: "shop,3" gives link "shop" and linkParam "3"; "a,b,c" sets only link
            // "a". Other types leave these fields unset.
            if (xmlNode.SelectSingleNode("link_type") != null) {
            string promotionTableType = xmlNode.SelectSingleNode("link_type").InnerText;
            if (promotionTableType.Equals("popup"))
               {
                 data.popupId = xmlNode.SelectSingleNode("link_param").InnerText;
               }
            else if (promotionTableType.Equals("gotopage"))
               {
                    string[] arrayLinkParam = xmlNode.SelectSingleNode("link_param").InnerText.Split(',');
                        if (arrayLinkParam.Length > 0)
                        {
                            data.link = arrayLinkParam[0];
                            if (arrayLinkParam.Length == 2)
                            {
                                data.linkParam = arrayLinkParam[1];
                            }
                        }
                }
            }


                this.eventDataList.Add(data);

                // The entry is added before its banner download finishes, so readers of the list
                // may see it while its texture is still being fetched.
                CheckImagePool(mono, data);
            }
        }

        // Runs after the loop, even when no event passed the filters.
        ShopEventController.Instance.SetShopEventDataController();
    }

    /// <summary>
    /// Starts a download only when the pool has no texture under the banner name.
    /// </summary>
    private void CheckImagePool(MonoBehaviour mono, EventData eventData)
    {
        Texture localTex = Ralnerel.Util.ImageObjectPool.Get(eventData.shopBannerImgName);
        if (localTex == null)
        {
            mono.StartCoroutine(DownloadBannerImage(mono, eventData));
        }
    }

    /// <summary>
    /// Polls the request once per frame until it is done. On an error or a missing texture it swaps
    /// the current language for the default language in both name and URL and starts a new
    /// coroutine. On success it stores the texture in the pool under the name as it stands at that
    /// moment.
    /// </summary>
    private IEnumerator DownloadBannerImage(MonoBehaviour mono, EventData eventData)
    {
        Texture2D serverTex = null;
        WWW www = new WWW(eventData.shopBannerImgUrl);
        do
            yield return null;
        while (!www.isDone);

        if (string.IsNullOrEmpty(www.error))
        {
            serverTex = www.texture;
        }

        if (serverTex == null)
        {
            string langString = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
            eventData.shopBannerImgName = eventData.shopBannerImgName.Replace(langString, OBBEVOServiceClient.defaultLanguage);
            eventData.shopBannerImgUrl = eventData.shopBannerImgUrl.Replace(langString, OBBEVOServiceClient.defaultLanguage);
            mono.StartCoroutine(DownloadBannerImage(mono, eventData));
        }
        else
        {
            Ralnerel.Util.ImageObjectPool.Add(eventData.shopBannerImgName, serverTex);
        }
  
         // Disposed after both branches, including when a retry coroutine has just been started.
         www.Dispose();
    }

    /// <summary>
    /// Returns the live list, not a copy; the next XmlParsing call clears and refills it.
    /// </summary>
    public List<EventData> GetEventDataList()
    {
        return this.eventDataList;

    }

    /// <summary>
    /// True when at least one event passed the filters in the last parse.
    /// </summary>
    public bool IsExistEventList() {
        if (eventDataList.Count > 0) {
            return true;
        }

        return false;
    }
}
