/*
 * Parses the bundled app-list XML for the current language into a dictionary keyed by app_id, held
 * by one static instance. SetMoreAppsDataController builds that instance, and each call rebuilds
 * it by reparsing. The static getters read the instance, so they throw until
 * SetMoreAppsDataController has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class MoreAppsDataController
{
	/// <summary>
	/// Filled only by Parsing, which the constructor runs.
	/// </summary>
	private Dictionary<string,MoreAppsData> moreAppsDataTable = new Dictionary<string, MoreAppsData>();

	private static MoreAppsDataController instance;
	private static MoreAppsData moreAppsData;
    private static MoreAppsData[] moreAppsDataBundle;
	
	private MoreAppsDataController()
	{
        Parsing(ref moreAppsDataTable);
	}
	
	/// <summary>
	/// Both branches create a fresh instance, so each call reparses the asset and replaces any
	/// previous data.
	/// </summary>
	public static void SetMoreAppsDataController()
	{
        if (instance == null)
            instance = new MoreAppsDataController();
        else
        {
            instance = null;
            instance = new MoreAppsDataController();
        }
	}

    public static MoreAppsData[] GetMoreAppsDataBundle()
    {
        // A new array is allocated on each call and filled in the dictionary's enumeration order.
        moreAppsDataBundle = new MoreAppsData[instance.moreAppsDataTable.Count];
        instance.moreAppsDataTable.Values.CopyTo(moreAppsDataBundle, 0);

        return moreAppsDataBundle;
    }

	public int GetMoreAppsDataCount()
	{
		if(moreAppsDataTable == null)
			return 0;

		return moreAppsDataTable.Count;
	}

	public static MoreAppsData GetMoreAppsData(string moreAppsId)
	{
        // An unknown id returns a new default MoreAppsData rather than null.
        MoreAppsData data = new MoreAppsData();

        if (instance.moreAppsDataTable.ContainsKey(moreAppsId))
            data = instance.moreAppsDataTable[moreAppsId];

        return data;
	}

	TextAsset GetTextAsset()
	{
        // Tries the asset for the current service language first, then the one for the default
        // language. If both are missing, Parsing throws when it reads the text.
        TextAsset textAsset = Pritevio.Obbevo.Resource.GetTextAsset("dla_apps_" + Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
		if(textAsset == null)
			textAsset = Pritevio.Obbevo.Resource.GetTextAsset("dla_apps_" + OBBEVOServiceClient.defaultLanguage);
		return textAsset;
	}
    
    /// <summary>
    /// Every missing element is logged and reported through SetParsingSuccess(false), and parsing
    /// continues with the other fields. Entries without app_id are never stored. For a repeated
    /// app_id, the first entry is kept and later ones are logged and skipped.
    /// </summary>
    private void Parsing(ref Dictionary<string, MoreAppsData> dic)
	{
        dic.Clear();

		XmlDocument xmlDoc = new XmlDocument();

		xmlDoc.LoadXml(GetTextAsset().text.Trim());
		
		XmlNodeList apps = xmlDoc.SelectNodes("root/apps/app");

		foreach(XmlNode node in apps)
		{
			MoreAppsData data;
			data = new MoreAppsData();
			
			if(node.SelectSingleNode("app_id") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
			    data.moreapps_id = node.SelectSingleNode("app_id").InnerText;
            }
			
			if(node.SelectSingleNode("app_level") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
			    data.moreapps_level = node.SelectSingleNode("app_level").InnerText;
            }

			if(node.SelectSingleNode("app_title") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
			    data.moreapps_title = node.SelectSingleNode("app_title").InnerText;
            }

			if(node.SelectSingleNode("app_fulltitle") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_fulltitle = node.SelectSingleNode("app_fulltitle").InnerText;
            }

            if (node.SelectSingleNode("app_minititle") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_minititle = node.SelectSingleNode("app_minititle").InnerText;
            }

            if (node.SelectSingleNode("app_linebreak") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_linebreak = node.SelectSingleNode("app_linebreak").InnerText;
            }

			if(node.SelectSingleNode("app_headline") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_headline = node.SelectSingleNode("app_headline").InnerText;
            }
            
			if(node.SelectSingleNode("app_age") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_age = node.SelectSingleNode("app_age").InnerText;
            }
            

			if(node.SelectSingleNode("app_link") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_link = node.SelectSingleNode("app_link").InnerText;
            }

			if(node.SelectSingleNode("packagename") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_PackageName = node.SelectSingleNode("packagename").InnerText;
            }


			if(node.SelectSingleNode("storeurl_ios") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_StoreURL_IOS = node.SelectSingleNode("storeurl_ios").InnerText;
            }

			if(node.SelectSingleNode("storeurl_android") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_StoreURL_Android = node.SelectSingleNode("storeurl_android").InnerText;
            }

			if(node.SelectSingleNode("campaign_utm_source") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_campaign_utm_source = node.SelectSingleNode("campaign_utm_source").InnerText;
            }

			if(node.SelectSingleNode("fburl") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_FBURL = node.SelectSingleNode("fburl").InnerText;
            }

            if (node.SelectSingleNode("order") == null)
            {
                Debug.LogError("parse error");
                data.SetParsingSuccess(false);
            }
            else
            {
                data.moreapps_categoryCard_order = node.SelectSingleNode("order").InnerText;
            }

            // Only entries with an app_id reach the dictionary, and SetParsingSuccess(true) is
            // called on each one just before it is added.
            if (node.SelectSingleNode("app_id") != null)
            {
                string tmpId = node.SelectSingleNode("app_id").InnerText;
                MoreAppsData tmpData = data;

                if (dic.ContainsKey(tmpId))
                    PDebug.Log("이미 가지고 있는 KEY : " + tmpId);
                else
                {
                    tmpData.SetParsingSuccess(true);
                    dic.Add(tmpId, tmpData);
                }
            }
        }
	}

}
