/*
 * Keeps the event popup XML received from the server, parses each popup entry into an
 * EventPopupData, and starts one coroutine per entry that checks whether its language-suffixed
 * image exists on the server, falling back to an "en" image. Only entries whose image loads are
 * added to the popup queue, so that queue fills later and in download-completion order rather than
 * XML order. OpenEventPopup then drains the queue and shows the first entry that passes the
 * network, condition and expiration checks. When the queue is empty it clears it and moves the
 * flow on to recommend. The expected order is SetReceivedEventPopupStrData, then Parsing, then
 * OpenEventPopup once the image checks have finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class EventPopupDataController
{
    /// <summary>
    /// Shared by every CheckServerImage run and not reset between runs, so it holds whichever
    /// texture finished loading most recently.
    /// </summary>
    private Texture2D serverTexture;

    /// <summary>
    /// Written only by CheckServerImage after an image loads, and read and drained by
    /// OpenEventPopup.
    /// </summary>
    private Queue<EventPopupData> eventPopupDataQueue = new Queue<EventPopupData>();
    private Queue<EventPopupData> parentMenuBannerEventPopupDataQueue = new Queue<EventPopupData>();

    /// <summary>
    /// Attribute names taken from the comma-separated platformState_type text; each one is looked
    /// up on every popup's platformState element.
    /// </summary>
    private string[] strArrConditionType;
    /// <summary>
    /// Last non-empty XML string handed in; Parsing reads it.
    /// </summary>
    private string    strXml;
    private string    type;

    public EventPopupDataController() { }

    public void SetReceivedEventPopupStrData(string receivedData)
    {

        // Null or empty input is ignored, so any XML stored earlier stays in place.
        if (string.IsNullOrEmpty(receivedData))
        {
            return;
        }

        strXml = receivedData;
    }

    public void ClearEventPopupData()
    { 
        // Empties only the popup queue; the banner queue and the stored XML string are left as
        // they are.
        eventPopupDataQueue.Clear();
    }



    /// <summary>
    /// Dequeues entries one at a time, and each entry that fails IsOpenEventPopup is dropped for
    /// good. Recursion goes at most as deep as the queue is long, and each call shows at most one
    /// popup.
    /// </summary>
    public void OpenEventPopup()
    {
        if (eventPopupDataQueue.Count != 0)
        {
            EventPopupData eventPopupData = eventPopupDataQueue.Dequeue();

            if (IsOpenEventPopup(eventPopupData))
            {
                // The popup is shown first, and the same instance is then fetched by key so it can
                // be filled with this entry's data.
                PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_WebViewEventPopup");
                PopupWebViewEvent eventPopup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_WebViewEventPopup") as PopupWebViewEvent;
                eventPopup.ResetView(eventPopupData);
            }
            else
            {
                // The failed entry is already dequeued, so this recursive call moves on to the
                // next one.
                OpenEventPopup();
            }
        }
        else
        {
            // Reached only when the queue is empty, so the flow moves on to recommend.
            eventPopupDataQueue.Clear();
            PritevioPlatform.GetFlowController().NextFlow(FlowName.recommend);
        }        
    }

    /// <summary>
    /// Returns false with no network access. Otherwise the entry's condition check must pass, and
    /// then its expiration check decides the result.
    /// </summary>
    private bool IsOpenEventPopup(EventPopupData eventPopupData)
    {
        // network check
        if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == true) { return false; }

        // condtion check
        if (eventPopupData.IsCheckConditionValue())
        {
            return eventPopupData.IsCheckExpirationDate(eventPopupData.expirationDate);
        }

        return false; 
    }

    public EventPopupData GetParentMenuBannerEventData()
    {
        foreach (EventPopupData data in parentMenuBannerEventPopupDataQueue)
        {
            // Both branches return, so the result is the first entry whose condition is "1" or
            // "0", in queue order.
            if (data.condition == "1")
            {
                return data;
            }
            else if (data.condition == "0")
            {
                return data;
            }
        }
        // When nothing matches, a new default EventPopupData is returned instead of null.
        return new EventPopupData();
    }

    public void Parsing(MonoBehaviour mono)
    {
        // Both queues are cleared before the XML is checked, so a missing XML string leaves them
        // empty.
        eventPopupDataQueue.Clear();
        parentMenuBannerEventPopupDataQueue.Clear();

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the server XML are not
        // fetched.
        xmlDoc.XmlResolver = null;

        if (string.IsNullOrEmpty(strXml))
        {
            PDebug.Log("Not Recieved Event Popup Xml at Server");
            return;
        }

        PDebug.Log("[Event Popup Xml] : " + strXml);

        // LoadXml throws an XmlException on malformed text, and nothing here catches it.
        xmlDoc.LoadXml(strXml); // string is xml!

        XmlDocParsing(mono, xmlDoc);
    }

    private void ClearEventPopupSystem()
    {
        // Used whenever a required element is missing; it drops the condition types and every
        // queued entry.
        type = null;
        strArrConditionType = null;
        eventPopupDataQueue.Clear();
        parentMenuBannerEventPopupDataQueue.Clear();
    }

    private void XmlDocParsing(MonoBehaviour mono, XmlDocument xmlDoc)
    {
        // .Xml :: condition_type/platformState_type
        XmlNode xmlConditionType = xmlDoc.SelectSingleNode("data/condition_type/platformState_type");

        if (xmlConditionType == null)
        {
            ClearEventPopupSystem();
            return;
        }

        type = xmlConditionType.InnerText;
        strArrConditionType = type.Split(',');

        // .Xml :: ralnerel_event_popup/popup
        XmlNodeList popupList = xmlDoc.SelectNodes("data/ralnerel_event_popup/popup");

        // SelectNodes returns an empty list rather than null when nothing matches, so a document
        // with no popup elements runs zero iterations.
        if (popupList == null)
        {
            ClearEventPopupSystem();
            return;
        }

        for (int i = 0; i < popupList.Count; i++)
        {
            XmlNode node = popupList[i];
            EventPopupData tmpEventData = new EventPopupData();

            // .xml :: <condition>0</condition>
            if (node.SelectSingleNode("condtion") == null)
            {
                ClearEventPopupSystem();
                return;
            }
            
            tmpEventData.condition = node.SelectSingleNode("condtion").InnerText;


            // .xml :: <expiration_date>2012-03-29</expiration_date>
            if (node.SelectSingleNode("expiration_date") == null)
            {
                ClearEventPopupSystem();
                return;
            }

            tmpEventData.expirationDate = node.SelectSingleNode("expiration_date").InnerText;

            // For each listed condition name that exists as an attribute on platformState, one
            // name/value pair is recorded. Attributes not in the list are ignored. For example,
            // with "platform,os" and platform="Y" os="N" lang="Y", the entry gets platform=Y and
            // os=N.
            for (int j = 0; j < strArrConditionType.Length; j++)
            {
                // .xml :: <platformState platform="Y" os="Y" lang="Y" />
                if (node.SelectSingleNode("platformState") == null)
                {
                    ClearEventPopupSystem();
                    return;
                }

                if (node.SelectSingleNode("platformState").Attributes.GetNamedItem(strArrConditionType[j]) != null)
                {
                    EventPopupConditionData data = new EventPopupConditionData();

                    data.conditionName = node.SelectSingleNode("platformState").Attributes.GetNamedItem(strArrConditionType[j]).Name;
                    data.conditionValue = node.SelectSingleNode("platformState").Attributes.GetNamedItem(strArrConditionType[j]).Value;

                    tmpEventData.platformStateConditionList.Add(data);
                }
            }

            // .xml :: <invisible_popup_date enable="0" day="1" />
            if (node.SelectSingleNode("invisible_popup_date") == null)
            {
                ClearEventPopupSystem();
                return;
            }

            // The enable and day attributes must both be present, and day must be an integer, or
            // GetNamedItem or int.Parse throws.
            tmpEventData.invisiblePopupEnable = node.SelectSingleNode("invisible_popup_date").Attributes.GetNamedItem("enable").Value;
            tmpEventData.invisiblePopupDay    = int.Parse(node.SelectSingleNode("invisible_popup_date").Attributes.GetNamedItem("day").Value);

            // .xml :: <buttonEvent width="186" x="-90" color="#2060DF" action_type="C" action="StrStore" action_detail="http://store.example" string_id="10051" />
            XmlNodeList buttonEventList = node.SelectSingleNode("buttonEvents").SelectNodes("buttonEvent");

            if (buttonEventList == null)
            {
                ClearEventPopupSystem();
                return;
            }


            int buttonEventListCount = buttonEventList.Count;

            // Sizes buttonEventBundle to one slot per buttonEvent before the loop below fills it.
            if (buttonEventListCount != 0)
            {
                tmpEventData.SetEventpopupButtonEvent(buttonEventListCount);
            }


            for (int j = 0; j < buttonEventList.Count; j++)
            {
                // Every attribute read here must exist on each buttonEvent. width goes through
                // int.Parse and x through float.Parse, which uses the current culture's number
                // format.
                tmpEventData.buttonEventBundle[j].buttonSizeWidth   = int.Parse(buttonEventList[j].Attributes.GetNamedItem("width").Value);
                tmpEventData.buttonEventBundle[j].buttonPosX        = float.Parse(buttonEventList[j].Attributes.GetNamedItem("x").Value);
                tmpEventData.buttonEventBundle[j].buttonColorStr    = buttonEventList[j].Attributes.GetNamedItem("color").Value;
                tmpEventData.buttonEventBundle[j].actionType        = buttonEventList[j].Attributes.GetNamedItem("action_type").Value;
                tmpEventData.buttonEventBundle[j].action            = buttonEventList[j].Attributes.GetNamedItem("action").Value;
                tmpEventData.buttonEventBundle[j].actionDetail      = buttonEventList[j].Attributes.GetNamedItem("action_detail").Value;
                tmpEventData.buttonEventBundle[j].stringId          = buttonEventList[j].Attributes.GetNamedItem("string_id").Value;
            }

            // .xml :: <image_url img_id="PopupEventImage">/common/event/Ship_old_res.png</image_url>
            if (node.SelectSingleNode("image_url") == null)
            {
                ClearEventPopupSystem();
                return;
            }

            // Builds the id and the URL with a language suffix. For example, img_id
            // "PopupEventImage", text "/common/event/Ship.png" and language "fr" give imgId
            // "PopupEventImage_fr" and URL "/common/event/Ship_fr.png".
            string environmentLanguage = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
            tmpEventData.imgId = string.Format("{0}_{1}",node.SelectSingleNode("image_url").Attributes.GetNamedItem("img_id").Value,environmentLanguage);
            string serverImgStrURL = GetImageURL(node.SelectSingleNode("image_url").InnerText);

            // The text must contain a "."; otherwise LastIndexOf returns -1 and Remove throws.
            int fullStopIndex = serverImgStrURL.LastIndexOf(".");
            string removeFileExtension = serverImgStrURL.Remove(fullStopIndex); // png , remove

            removeFileExtension = string.Format("{0}_{1}.png",removeFileExtension,environmentLanguage);

            // The variable is reused to hold the start of the language suffix, which
            // CheckServerImage uses to read and replace that suffix.
            fullStopIndex = removeFileExtension.LastIndexOf(Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);

            // Each popup gets its own coroutine on the given MonoBehaviour, so Parsing returns
            // before any entry is queued.
            mono.StartCoroutine(CheckServerImage(mono, removeFileExtension ,fullStopIndex , tmpEventData));
        }
    }

    private string GetImageURL(string xmlImgURL)
    {
        return xmlImgURL;
    }
    
    /// <summary>
    /// Polls once per frame until the download finishes. It treats the image as present only when
    /// there is no error and serverTexture is set. On success it stores the URL and queues the
    /// entry. On failure with a non-"en" suffix, it retries once with "en". For example,
    /// "/common/event/Ship_fr.png" becomes "/common/event/Ship_en.png" and imgId becomes
    /// "PopupEventImage_en". If the "en" image also fails, the entry is dropped.
    /// </summary>
    private IEnumerator CheckServerImage(MonoBehaviour mono, string imgURL , int urlIndex , EventPopupData data)
    {
        bool existImage = false;

        WWW www = new WWW(imgURL);

        do
        {
            yield return 0;
        }
        while (!www.isDone);

        if (string.IsNullOrEmpty(www.error))
        {
            serverTexture = www.texture;
        }
        else
        {
            existImage = false;
        }

        if (serverTexture != null && www.error == null)
        {
            existImage = true;
        }

        if(!existImage)
        {
            // Reads the two characters at the suffix position to tell whether this attempt already
            // used "en".
            if(!imgURL.Substring(urlIndex, 2).Equals("en"))
            {
                string editValue = imgURL.Remove(urlIndex);
                imgURL           = string.Format("{0}{1}.png", editValue, "en");
                // Replaces everything after the last underscore of imgId, so the id keeps its base
                // name.
                data.imgId       = string.Format("{0}_en",data.imgId.Remove(data.imgId.LastIndexOf("_")));
                urlIndex         = imgURL.LastIndexOf("en");
                mono.StartCoroutine(CheckServerImage(mono, imgURL, urlIndex, data));               
            }        
        }
        else
        {
            data.imageUrl = imgURL;
            eventPopupDataQueue.Enqueue(data);
        }

        // Reached on every path, so the WWW is released after its result has been used.
        www.Dispose();
    }
}
