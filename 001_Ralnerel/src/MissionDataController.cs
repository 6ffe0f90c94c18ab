/*
 * Loads the bundled mission XML, builds one MissionData per root/mission element, and stores them
 * keyed by quest ID; the lookup methods all read that table. Call Parsing before any lookup, or
 * the table stays empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class MissionDataController
{
	private Dictionary<string,MissionData> missionDataTable = new Dictionary<string, MissionData>();
	
	
	public MissionDataController(){}
	
	TextAsset GetTextAsset()
	{
		// The unsuffixed asset is tried first; the name suffixed with the default language is
		// tried only when it is missing.
		TextAsset textAsset = Pritevio.Obbevo.Resource.GetTextAsset("mission_obbevo");
		if(textAsset == null)
			textAsset = Pritevio.Obbevo.Resource.GetTextAsset("mission_obbevo_" + OBBEVOServiceClient.defaultLanguage);
		return textAsset;
	}
	
	public void Parsing()
	{
		// Each parse replaces the whole table, so missions removed from the XML disappear.
		missionDataTable.Clear();

		XmlDocument xmlDoc = new XmlDocument();

		// If both asset lookups return null, this line throws.
		xmlDoc.LoadXml(GetTextAsset().text.Trim());
		
		XmlNodeList nodeMissions = xmlDoc.SelectNodes("root/mission");

		foreach(XmlNode node in nodeMissions)
		{
			MissionData missionData = new MissionData();
			
			// Each of these child elements is required; a missing one makes SelectSingleNode
			// return null and the InnerText access throw.
			missionData.quest_ID = node.SelectSingleNode("quest_id").InnerText;
			missionData.viewType = node.SelectSingleNode("viewType").InnerText;
			missionData.duplicateType = node.SelectSingleNode("duplicatetype").InnerText;
			missionData.rewardType = node.SelectSingleNode("rewardtype").InnerText;
			missionData.reward = node.SelectSingleNode("reward").InnerText;
			missionData.stringKey = node.SelectSingleNode("stringkey").InnerText;
            missionData.iconCode = node.SelectSingleNode("iconcode").InnerText.ToLower();

            // InnerText is never null, so the Length test decides. The text is split on spaces and
            // commas, and only the first two pieces are used, lowercased. For example, "Shop,Gems"
            // gives link "shop" and linkParam "gems". "Shop, Gems" splits into "Shop", "" and
            // "Gems", so linkParam becomes empty.
            string link = node.SelectSingleNode("link").InnerText;
            if(link != null && link.Length > 0)
            {
                Char[] delimiters = new Char[] {' ', ','};
                String[] linkArray = link.Split(delimiters);
                missionData.link = linkArray[0].ToLower();

                if (linkArray.Length > 1)
                    missionData.linkParam = linkArray[1].ToLower();
                else
                    missionData.linkParam = string.Empty;
            }
            else
            {
                missionData.link = string.Empty;
                missionData.linkParam = string.Empty;
            }
            
			// When a quest ID repeats, the first mission wins and later ones are logged and
			// skipped.
			if(missionDataTable.ContainsKey(missionData.quest_ID))
			{
				PDebug.Log("이미 가지고 있는 KEY : " + missionData.quest_ID);
				continue;
			}
			
			missionDataTable.Add(missionData.quest_ID, missionData);
		}
	}
	
	public int GetMissionDataCount()
	{
		if(missionDataTable == null)
			return 0;
		
		return missionDataTable.Count;
	}

	public Dictionary<string, MissionData> GetMissionDictionary()
	{
		// Returns the live table, so changes made by callers change what every lookup sees.
		return missionDataTable;
	}
	
	public List<MissionData> GetMissionDataList()
	{
		// A new list is built on each call, so callers can change it without touching the table.
		List<MissionData> missionList = new List<MissionData>(missionDataTable.Values);
		
		return missionList;
	}
	
	public MissionData GetMissionDataByID(string questId)
	{
		MissionData returnData = null;
		if(missionDataTable.ContainsKey(questId))
			returnData = missionDataTable[questId];
			
		return returnData;
	}
	
	/// <summary>
	/// Counts positions in the dictionary's key enumeration order, which Dictionary does not
	/// guarantee to match XML order. A negative or too-large index returns null.
	/// </summary>
	public MissionData GetMissionDataByIndex(int index)
	{
		List<string> keyList = new List<string>(missionDataTable.Keys);
		for(int i=0;i<keyList.Count;i++)
		{
			if(i == index)
				return missionDataTable[keyList[i]];
		}
		
		return null;
	}
}
