/*
 * Turns a server XML payload into promotion popup and notice records, checks each record's
 * localized image by downloading it, and answers lookups by app id or promotion id.
 * SetReceivedPromotionPopupStrData stores the payload, and Parsing then starts one download
 * coroutine per entry on the given MonoBehaviour. Each coroutine appends its record only when the
 * download ends, so lookups find nothing before then. A popup counts only when its condition is
 * "1", every platformState condition passes and the current time lies in its date range; a notice
 * needs only condition "1". QuickPopupManager opens and closes the popup objects.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;

public class PromotionDataController 
{
	/// <summary>
	/// Holds the trimmed payload from SetReceivedPromotionPopupStrData until Parsing reads it.
	/// </summary>
	private string strPromotionXml;
	/// <summary>
	/// Filled only by CheckPopupServerImage, in download completion order rather than XML order.
	/// Nothing here clears it, so parsing the same payload twice appends every popup again.
	/// </summary>
	private List<PromotionPopupData> promotionPopupDatas = new List<PromotionPopupData>();
	/// <summary>
	/// Filled only by CheckNoticeServerImage, with the same ordering and append behaviour as the
	/// popup list.
	/// </summary>
	private List<PromotionNoticeData> promotionNoticeDatas = new List<PromotionNoticeData> ();
	
	/// <summary>
	/// Shared by every download coroutine, so the last finished download overwrites it. The found
	/// check also requires a null error, so a texture left from an earlier download does not by
	/// itself count.
	/// </summary>
	private Texture2D serverTexture;
    private string type;
    /// <summary>
    /// Attribute names from platformState_type split at commas, so "a,b" gives ["a", "b"]. Each
    /// name is looked up on every popup's platformState element.
    /// </summary>
    private string[] strArrConditionType;


	#region public Method
	/// <summary>
	/// Returns false at once without network access. Otherwise it returns true if any popup with
	/// this app id passes the condition, platformState and date checks, so one passing entry is
	/// enough even when others share the app id.
	/// </summary>
	public bool IsOpenPromotionPopup(string appId)
    {
         if (Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == false) {
            return false;
        }

		PromotionPopupData data = null;
		for(int i= 0; i <promotionPopupDatas.Count; i++)
        {
            if (promotionPopupDatas[i].appId == appId)
            {
				data = promotionPopupDatas[i];
                if(data.IsCheckCondition() && data.IsCheckConditionValue() && data.IsCheckExpirationDate(data.expirationDate))
                {
                    return true;
                }
            }
        }
        return false;
    }
	
	/// <summary>
	/// Repeats the scan after IsOpenPromotionPopup and returns the first passing entry with this
	/// app id. It returns null when there is no network or no entry passes.
	/// </summary>
	public PromotionPopupData GetPromotionPopupData(string appId)
    {
		if(IsOpenPromotionPopup(appId))
		{		
			for(int i= 0; i <promotionPopupDatas.Count; i++)
	        {
	            if (promotionPopupDatas[i].appId == appId)
	            {
	                if(promotionPopupDatas[i].IsCheckCondition()
                        && promotionPopupDatas[i].IsCheckConditionValue()
                        && promotionPopupDatas[i].IsCheckExpirationDate(promotionPopupDatas[i].expirationDate))
                    {
	                    return promotionPopupDatas[i];
	                }
	            }
	        }
		}
        return null;
    }
    
	/// <summary>
	/// Notices get no network, platformState or date check: the first notice with this app id and
	/// condition "1" wins.
	/// </summary>
	public PromotionNoticeData GetPromotionNoticeData(string appId)
    {
		for(int i = 0; i < promotionNoticeDatas.Count;i++)
		{
			if(promotionNoticeDatas[i].appId == appId 
               && promotionNoticeDatas[i].IsCheckCondition())
			{
				return promotionNoticeDatas[i];
			}
		} 
		
		return null;
	}
    
    /// <summary>
    /// Applies the same three checks as the app-id lookup, but keyed on promotion id and without
    /// the network check. Entries parsed without promotion_id keep a null id and match only a null
    /// argument.
    /// </summary>
    public PromotionPopupData GetPromotionPopupDataByPromotionId(string promotionId)
    {
        for(int i= 0; i <promotionPopupDatas.Count; i++)
        {
            if (promotionPopupDatas[i].promotionId == promotionId
                && promotionPopupDatas[i].IsCheckCondition()
                && promotionPopupDatas[i].IsCheckConditionValue()
                && promotionPopupDatas[i].IsCheckExpirationDate(promotionPopupDatas[i].expirationDate))
            {
                 return promotionPopupDatas[i];
            }
        }
        return null;
    }

     public PromotionNoticeData GetPromotionNoticeDataByPromotionId(string promotionId)
    {
        for(int i= 0; i <promotionNoticeDatas.Count; i++)
        {
            if (promotionNoticeDatas[i].promotionId == promotionId 
                && promotionNoticeDatas[i].IsCheckCondition())
            {
                 return promotionNoticeDatas[i];
            }
        }
        return null;
    }

	#endregion

	/// <summary>
	/// 서버에 전달 받은 string type이 될 값;
	/// </summary>
	/// <param name="receivedData">Received data.</param>
	public void SetReceivedPromotionPopupStrData(string receivedData)
	{
		// A null or empty input is ignored and the previously stored payload stays.
		if(string.IsNullOrEmpty(receivedData))
			return;

		strPromotionXml = receivedData.Trim();
	}

	/// <summary>
	/// 서버에 전달 받은 string type을 파싱.
	/// </summary>
	/// <param name="mono">Mono.</param>
	public void Parsing(MonoBehaviour mono)
	{
		// Nothing happens until a non-empty payload has been stored.
		if(string.IsNullOrEmpty(strPromotionXml))
			return;

		XmlDocument xmlPromotionDoc = new XmlDocument();
		// With no resolver, external resources referenced by the payload are not fetched while
		// loading.
		xmlPromotionDoc.XmlResolver = null;
		// Malformed XML makes LoadXml throw an XmlException before either list is touched.
		xmlPromotionDoc.LoadXml(strPromotionXml);

		// Popups are parsed before notices, but both only start coroutines, so their records can
		// arrive in either order.
		XmlDocParsingPromotion(xmlPromotionDoc, mono);
		XmlDocParsingNotice(xmlPromotionDoc, mono);
	}


    

    #region Private Method



    private void XmlDocParsingPromotion(XmlDocument xmlDoc,MonoBehaviour mono)
	{
        XmlNodeList root = xmlDoc.SelectNodes("data/ralnerel_event_popup/promotion_popup");
        if (root == null)
        {
            return;
        }

        // Without the platformState_type node no popup is parsed, because each entry's
        // platformState conditions are read by those names.
        XmlNode typeNode = xmlDoc.SelectSingleNode("data/condition_type/platformState_type");
        if(typeNode == null)
        {
            return;
        }

        type = typeNode.InnerText;

        strArrConditionType = type.Split(',');

        for (int i = 0; i < root.Count; i++)
        {
            XmlNode rootChild = root[i];   
            PromotionPopupData node = new PromotionPopupData();

            // A missing platform, condtion, app_id, expiration_date or image_url child returns
            // from the whole method, dropping this entry and every later one. Entries already
            // handed to coroutines stay. A platform other than "android" skips only the current
            // entry.
            if(rootChild.SelectSingleNode("platform") == null)
            {
                return;
            }

            if(rootChild.SelectSingleNode("platform").InnerText != "android")
            {
                continue;
            }

            if(rootChild.SelectSingleNode("condtion") == null)
            {
                return;
            }

            // The element name is spelled "condtion" and must appear that way in the payload.
            // IsCheckCondition later compares this text with "1".
            node.condition = rootChild.SelectSingleNode("condtion").InnerText;
            if(rootChild.SelectSingleNode("promotion_id") != null)
            {
                node.promotionId = rootChild.SelectSingleNode("promotion_id").InnerText;
            }

            if(rootChild.SelectSingleNode("app_id") == null)
            {
                return;
            }

            node.appId = rootChild.SelectSingleNode("app_id").InnerText;

            if(rootChild.SelectSingleNode("expiration_date") == null)
            {
                return;
            }

            // Kept as text in the "start,end" form, which IsCheckExpirationDate splits and parses
            // on every lookup.
            node.expirationDate = rootChild.SelectSingleNode("expiration_date").InnerText;

            // platformState 조건
            for(int j = 0; j < strArrConditionType.Length; j++ )
            {
                if(rootChild.SelectSingleNode("platformState") == null)
                {
                    continue;
                }

                if(rootChild.SelectSingleNode("platformState").Attributes.GetNamedItem(strArrConditionType[j]) != null)
                {
                    EventPopupConditionData condition = new EventPopupConditionData();
                    condition.conditionName = rootChild.SelectSingleNode("platformState").Attributes.GetNamedItem(strArrConditionType[j]).Name;
                    condition.conditionValue = rootChild.SelectSingleNode("platformState").Attributes.GetNamedItem(strArrConditionType[j]).Value;
                    node.platformStateConditionList.Add(condition);
                }
            }
            
            //Event Button Data
            XmlNode buttonNode = rootChild.SelectSingleNode("buttonEvent");
            // Once buttonEvent exists, all seven attributes must be present and width and x must
            // parse as numbers. Otherwise GetNamedItem returns null or Parse throws, and the
            // exception leaves Parsing.
            if(buttonNode != null)
            {
                node.SetEventpopupButtonEvent(1);
                node.buttonEvent.buttonSizeWidth = int.Parse(buttonNode.Attributes.GetNamedItem("width").Value);
                node.buttonEvent.buttonPosX = float.Parse(buttonNode.Attributes.GetNamedItem("x").Value);
                node.buttonEvent.buttonColorStr = buttonNode.Attributes.GetNamedItem("color").Value;
                node.buttonEvent.actionType = buttonNode.Attributes.GetNamedItem("action_type").Value;
                node.buttonEvent.action = buttonNode.Attributes.GetNamedItem("action2").Value;
                node.buttonEvent.actionDetail = buttonNode.Attributes.GetNamedItem("action_detail").Value;
                node.buttonEvent.stringId = buttonNode.Attributes.GetNamedItem("string_id").Value;
            }


            //imgage
            if(rootChild.SelectSingleNode("image_url") == null)
            {
                return;
            }
            // The current language code is appended to both the image id and the image file name.
            string strArg = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
            
            // For img_id "p01" and language "fr", imgId becomes "p01_fr".
            node.imgId = string.Format("{0}_{1}", rootChild.SelectSingleNode("image_url").Attributes.GetNamedItem("img_id").Value, strArg);
            string strImgUrl = GetImageURL(rootChild.SelectSingleNode("image_url").InnerText);
            // The extension is cut at the last dot and replaced, so ".../p01.jpg" with "fr"
            // becomes ".../p01_fr.png". The URL must contain a dot for Remove to succeed.
            int strArrLast = strImgUrl.LastIndexOf(".");
            string strLastImageUrl = strImgUrl.Remove(strArrLast);
            strLastImageUrl = string.Format("{0}_{1}.png", strLastImageUrl, strArg);
            // The record is not yet in promotionPopupDatas; the coroutine adds it after the
            // download. The coroutine runs on the given MonoBehaviour, which must stay active for
            // it to finish.
            mono.StartCoroutine(CheckPopupServerImage(strLastImageUrl, node));
        }
	}

	private void XmlDocParsingNotice(XmlDocument xmlDoc,MonoBehaviour mono)
	{
        XmlNodeList root = xmlDoc.SelectNodes("data/ralnerel_event_popup/promotion_notice");
        if (root == null)
            return;

        XmlNode typeNode = xmlDoc.SelectSingleNode("data/condition_type/platformState_type");

        // Unlike popups, notices have no platform filter, no platformState conditions and no
        // expiration date.
        for (int i = 0; i < root.Count; i++)
        {
            XmlNode rootChild = root[i];   
            PromotionNoticeData node = new PromotionNoticeData();

            node.condition = rootChild.SelectSingleNode("condtion").InnerText;

            if(rootChild.SelectSingleNode("promotion_id") != null)
            {
                node.promotionId = rootChild.SelectSingleNode("promotion_id").InnerText;
            }

            // A missing app_id or image_url ends the whole loop, keeping only the notices started
            // before it.
            if(rootChild.SelectSingleNode("app_id") == null)
            {
                return;
            }
            
            node.appId = rootChild.SelectSingleNode("app_id").InnerText;

            if(rootChild.SelectSingleNode("image_url") == null)
            {
                return;
            }
            string strArg = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;

            node.imgId = string.Format("{0}_{1}", rootChild.SelectSingleNode("image_url").Attributes.GetNamedItem("img_id").Value, strArg);
            string strImgUrl = GetImageURL(rootChild.SelectSingleNode("image_url").InnerText);
            // The language is inserted only when the text after the last underscore contains
            // "notice" or "popup". For example, ".../a_notice.png" with "fr" becomes
            // ".../a_notice_fr.png", while ".../banner.png" has no underscore and stays as it is.
            int underscoreIndex = strImgUrl.LastIndexOf("_");
            string imgType = underscoreIndex >= 0 ? strImgUrl.Substring(underscoreIndex) : string.Empty;
            if(imgType.Contains("notice") || imgType.Contains("popup"))
            {
                int lastIndex = strImgUrl.LastIndexOf(".");
                strImgUrl = strImgUrl.Remove(lastIndex);
                strImgUrl = string.Format("{0}_{1}.png", strImgUrl, strArg);
            }
            mono.StartCoroutine(CheckNoticeServerImage(strImgUrl, node));
        }
	}
	
	private string GetImageURL(string xmlImgURL)
    {
        return xmlImgURL;
    }

	/// <summary>
	/// Waits one frame at a time until the download ends, then stores the record with either the
	/// localized URL or an English fallback.
	/// </summary>
	private IEnumerator CheckPopupServerImage(string imgURL, PromotionPopupData data)
	{
		bool isExistImage = false;
		WWW www = new WWW(imgURL);
		
		do
		{
			yield return null;
		} while (!www.isDone);
		
		if (string.IsNullOrEmpty(www.error))
		{
			serverTexture = www.texture;
		}
		else
		{
			isExistImage = false;
		}

		// The image counts as found only when there is no error and a texture is present.
		if (serverTexture != null && www.error == null)
		{
			isExistImage = true;
		}   
        
        // The fallback cuts the URL at the last occurrence of the language code and appends
        // "en.png", so ".../p01_fr.png" becomes ".../p01_en.png" and imgId "p01_fr" becomes
        // "p01_en". The parser always appended the code, so it is found here. The fallback URL is
        // not downloaded again.
        if(isExistImage == false)
        {
            Debug.Log("Not Found Image. URL = "+imgURL);
            int urlIndex = imgURL.LastIndexOf(Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
            string editValue = imgURL.Remove(urlIndex);
            imgURL = string.Format("{0}{1}.png", editValue, "en");
            data.imgId = string.Format("{0}_en",data.imgId.Remove(data.imgId.LastIndexOf("_")));            
        }
        // The record is stored whether or not its image was found.
        data.imageUrl = imgURL;

        promotionPopupDatas.Add(data);

		www.Dispose();
	}

	private IEnumerator CheckNoticeServerImage(string imgURL, PromotionNoticeData data)
	{
		bool isExistImage = false;
		WWW www = new WWW(imgURL);
		
		do
		{
			yield return null;
		} while (!www.isDone);
		
		if (string.IsNullOrEmpty(www.error))
		{
			serverTexture = www.texture;
		}
		else
        {
			isExistImage = false;
		}

		if (serverTexture != null && www.error == null)
		{
			isExistImage = true;
		}   
        
        if(isExistImage == false)
        {
            Debug.Log("Not Found Image. URL = "+imgURL);
            int urlIndex = imgURL.LastIndexOf(Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
            // Notice URLs carry the language code only when their name held "notice" or "popup",
            // so the URL is rewritten only when the code is found. imgId switches to the "_en"
            // suffix in every case.
            if(urlIndex >= 0)
            {
                string editValue = imgURL.Remove(urlIndex);
                imgURL = string.Format("{0}{1}.png", editValue, "en");
            }
            data.imgId = string.Format("{0}_en",data.imgId.Remove(data.imgId.LastIndexOf("_")));            
        }
        data.imageUrl = imgURL;
		promotionNoticeDatas.Add(data);
        
		www.Dispose();
	}
    #endregion
}

public  class PromotionNoticeData
{
	#region public Property 

	public string condition;
	public string promotionId;
	public string appId;
	public string imgId;
	public string imageUrl;
	#endregion
	
	#region public Method
	
	/// <summary>
	/// Only the exact string "1" counts as active; null or any other value is inactive.
	/// </summary>
	public bool IsCheckCondition(){
		if(condition == "1"){
			return true;
		}
		return false;
	}

	#endregion
}

public class PromotionPopupData
{
	#region public Property
	public string condition;
	public string promotionId;
	public string appId;
	public string expirationDate;
	public string imgId;
	public string imageUrl;
	/// <summary>
	/// Null unless the entry had a buttonEvent element.
	/// </summary>
	public EventpopupButtonEvent buttonEvent;
	public List<EventPopupConditionData> platformStateConditionList = new List<EventPopupConditionData>();
	#endregion

	#region public Method
	/// <summary>
	/// Replaces any existing button event with a fresh one, whose fields the parser then fills.
	/// </summary>
	public void SetEventpopupButtonEvent(int number)
	{
		buttonEvent = new EventpopupButtonEvent();
	}

	public bool IsCheckCondition(){
		if(condition == "1"){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True only when every platformState condition passes; an empty list passes.
	/// </summary>
	public bool IsCheckConditionValue(){
		foreach(EventPopupConditionData data in platformStateConditionList){
			if(data.IsCheckCondition()){
				continue;
			}else{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Url Download Image  Expiration Date Check For NULL value or # Specified Situation
	/// </summary>
	/// <param name="date">Date.</param>
	public bool IsCheckExpirationDate(string date)
	{
		if(date ==  string.Empty)
		{
			Debug.Log("IsCheckExpirationDate 빈문자열");
			return true;
		}
		
		string[] strClip = new string[2];
		strClip = date.Split(',');
		string startDate = strClip[0];
		string endDate = strClip[1];
		DateTime currentDate = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
		
		DateTime start = DateTime.Parse(startDate);
		DateTime end = DateTime.Parse(endDate);
		
		// CompareTo is negative before the bound, zero on it and positive after it.
		int isDateOk = currentDate.CompareTo(start); 
		int isDateOk2 = currentDate.CompareTo(end);
		
		if(isDateOk >= 0)
		{}else{return false;} 
		
		if(isDateOk2 <= 0)
		{}else{return false;} 
		
		return true;
	} 

	#endregion

}

/// <summary>
/// Each Show method activates its GameObject before calling that popup's ShowPopup, so the popup
/// script runs on an active object.
/// </summary>
public class QuickPopupManager : MonoBehaviour 
{
    public GameObject PopupPromoObj;           //프로모션 오브젝트
    public GameObject QuickJoinObj;            //QUICK 회원가입 오브젝트
    public GameObject QuickLoginObj;           //QUICK 로그인 오브젝트
    public GameObject RewardPromoObj;          //PROMO 리워드 오브젝트
    public GameObject MemberJoin;
    public GameObject PopupNextPlay;           //팝업 넥스트 플레이
    public GameObject UsageAgreement;
    public GameObject reissuePassword;
    public GameObject UsageAgreementPushAllow;

    //팝업 로그인 성공
    public void PopupSuccessLogin()
    {
        // The account email, wrapped in [u]...[/u], replaces the [p0] placeholder in the localized
        // login message.
        string underlinedEmail = "[u]"+PritevioPlatform.GetAccountManager().GetEmail()+"[/u]";
        string message = PritevioPlatform.GetLocalizeManager().ReturnId("alert_login");

        message = message.Replace("[p0]",underlinedEmail);
        string submitButtonText = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");

        // Confirming the alert runs StartEpisode.
        AlertPopupController.GetAlertPopup().Show(message, submitButtonText, StartEpisode);
    }    
    
 	//팝업 회원가입 성공
    public void PopupSuccessJoin()
    {
        RewardPromoObj.SetActive(true);
                
        // In the platform scene the ticket popup gets no callback; elsewhere, closing it runs
        // StartEpisode.
        if(PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            RewardPromoObj.GetComponent<PopupEventTicket>().ShowPopup();   //티켓상황에 따른 웹메세지
        }
        else
        {
            RewardPromoObj.GetComponent<PopupEventTicket>().ShowPopup( StartEpisode);   //티켓상황에 따른 웹메세지
        }
    }
    
    //일시정지 풀기
    public void StartEpisode()
    {
        // The promo popup is closed only in the platform scene, while AppPause.Resume runs in both
        // cases.
        if(PritevioPlatform.GetAppManager().IsPlatformScene()){
            PopupPromoObj.GetComponent<PopupPromo>().PopupClose();
        }
        AppPause.Resume();
    }  
       
    //Quick 회원가입 팝업
    public void QuickJoinShowPopup()
    {
        QuickJoinObj.SetActive(true);
        QuickJoinObj.GetComponent<QuickJoin>().ShowPopup();
    }
    
     //Quick 로그인 팝업
    public void QuickLoginShowPopup()
    {
        QuickLoginObj.SetActive(true);
        QuickLoginObj.GetComponent<QuickLogin>().ShowPopup();
    }
    
    public void CompleteLogin()
    {
        // The option modal is refreshed only while its object is active.
        OptionMenu pageModal = (OptionMenu)PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Option");
        if(pageModal.gameObject.activeSelf) 
        {
            pageModal.RefreshView();
        }
    }
    
     //Member Join 팝업
    public void MemberJoinShowPopup()
    {
        MemberJoin.SetActive(true);
        MemberJoin.GetComponent<PopupMember>().ShowPopup();
    }
    
         //Next Play 팝업
    public void NextPlayShowPopup(string epId, bool bPointType)
    {
        PopupNextPlay.SetActive(true);
        PopupNextPlay.GetComponent<PopupNextPlay>().ShowPopup(epId,bPointType);
    }
    
    public void UsageAgreementShowPopup()
    {
        UsageAgreement.SetActive(true);
        UsageAgreement.GetComponent<UsageAgreement>().ShowPopup();
    }
    
    public void UsageAgreementPushAllowShowPopup()
    {
        UsageAgreementPushAllow.SetActive(true);
        UsageAgreementPushAllow.GetComponent<UsageAgreementPushAllow>().ShowPopup();
    }

    public void ReissuePasswordShowPopup()
    {
        reissuePassword.SetActive(true);
        reissuePassword.GetComponent<QuickReissuePassword>().ShowPopup();
    }

    /// <summary>
    /// 떠있는 팝업 끄기
    /// </summary>
    public void CloseAllQuickPopup()
    {
        // Each popup is closed through its own script before its object is deactivated. Inactive
        // popups are skipped, so the call does nothing when none is open.
        if(PopupPromoObj.activeSelf)
        {
            PopupPromoObj.GetComponent<PopupPromo>().PopupClose();
            PopupPromoObj.SetActive(false);
        }

        if(RewardPromoObj.activeSelf)
        {
            RewardPromoObj.GetComponent<PopupEventTicket>().ClosePopup();    
            RewardPromoObj.SetActive(false);
        }

        if(QuickJoinObj.activeSelf)
        {
            QuickJoinObj.GetComponent<QuickJoin>().ClosePopup();
            QuickJoinObj.SetActive(false);
        }

        if(QuickLoginObj.activeSelf)
        {
            QuickLoginObj.GetComponent<QuickLogin>().ClosePopup();
            QuickLoginObj.SetActive(false);
        }

        if(MemberJoin.activeSelf)
        {
            MemberJoin.GetComponent<PopupMember>().ClosePopup();
            MemberJoin.SetActive(false);
        }

        if(PopupNextPlay.activeSelf)
        {
            PopupNextPlay.GetComponent<PopupNextPlay>().ClosePopup();
            PopupNextPlay.SetActive(false);
        }

        if(UsageAgreement.activeSelf)
        {
            UsageAgreement.GetComponent<UsageAgreement>().ClosePopup();
            UsageAgreement.SetActive(false);
        }

        if(UsageAgreementPushAllow.activeSelf)
        {
            UsageAgreementPushAllow.GetComponent<UsageAgreementPushAllow>().ClosePopup();
            UsageAgreementPushAllow.SetActive(false);
        }

        if(reissuePassword.activeSelf)
        {
            reissuePassword.GetComponent<QuickReissuePassword>().ClosePopup();
            reissuePassword.SetActive(false);
        }
        
    }
}
