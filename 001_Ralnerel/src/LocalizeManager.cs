/*
 * Loads the string table for the current language, falling back to the default language, and
 * serves lookups from it. SetXML must run before ReturnId, or every lookup returns its input.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class LocalizeManager : MonoBehaviour
{
	private Dictionary<string,string> table = new Dictionary<string,string>();
	
	public TextAsset GetTextAsset()
	{
		TextAsset textAsset = Pritevio.Obbevo.Resource.GetTextAsset("string_obbevo_"+Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
		
		if(textAsset == null)
		{
			textAsset = Pritevio.Obbevo.Resource.GetTextAsset("string_obbevo_"+OBBEVOServiceClient.defaultLanguage);
		}
		
		return textAsset;
	}
	
	public void SetXML()
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml (GetTextAsset().text.Trim());
		XmlNodeList nodes = document.SelectNodes ("data/string");

		for(int i = 0, max = nodes.Count; i < max; ++i)
		{
			XmlNode node = nodes[i];
			// Keys are trimmed and lowercased; a repeated key keeps its first value.
			string key = node.SelectSingleNode ("id").InnerText.Trim ().ToLower();
			key = key.ToLower ();
			// Placeholder used when a string node has no content element.
			string value = "content 값이 없음.";
			if(node["content"] != null)
			{
				value = node["content"].InnerText;
			}
			
			if (table.ContainsKey (key))
			{
				continue;
			}

			table.Add(key, value);
		}
	}

	public string ReturnId(string id)
	{
		string k = id.ToLower ();
		if(!table.ContainsKey(k))
		{
			// Unknown ids come back unchanged, in their original case.
			return id;
		}
		else
		{
			return table [k];
		}
	}
}
