/*
 * Builds a language-keyed table of font settings from the font XML. It caches the raw XML locally
 * when the download succeeded and reparses the cached copy when it did not. Parsing fills the
 * table and GetFontData reads it, so Parsing must run first; FontManager calls them in that order
 * after each XML load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class FontDataController {

	private HTTPXMLDataLoaderResult xmlRes;

	/// <summary>
	/// Keyed by the language element's text; a font node without that element is stored under
	/// string.Empty.
	/// </summary>
	private Dictionary<string, FontData> fontDataTable = new Dictionary<string, FontData>();

	public FontDataController (){
	}

	public void Parsing(HTTPXMLDataLoaderResult res)
	{
		// Cleared first so a repeated Parsing call replaces the table rather than merging into it;
		// if neither the download nor the cache yields XML, the table stays empty.
		fontDataTable.Clear(); //네트워크 불량시 --- 항시 Healthy한 서버라는 전제

		XmlDocument document = new XmlDocument();
		if (res.complete)
		{
			document = res.xml;
			Ralnerel.Util.LocalMemory.Save<string>("obbevo_font_xmldata",res.data);
		}
		else
		{
			// Fallback: reuse the XML saved by the last successful download under the same key.
			string loadedXml = Ralnerel.Util.LocalMemory.Load<string>("obbevo_font_xmldata");
			// With no cached copy there is nothing to parse; the null document makes the method
			// return and leave the table empty.
			if (string.IsNullOrEmpty(loadedXml)) document = null;
			else document.LoadXml(loadedXml);
			PDebug.Log("[Error!!!] not recieve obbevo_font.XML at ftp");
		}

		if(document == null)
			return;

		XmlNodeList nodes = document.SelectNodes("root/font");
		foreach(XmlNode node in nodes)
		{
			FontData data = new FontData();
			// Every missing element or attribute becomes string.Empty, so each field of a parsed
			// FontData is set to a string.
			if(node.SelectSingleNode("language") == null) data.language = string.Empty;
			else data.language = (node.SelectSingleNode("language")).InnerText;
			
			if(node.SelectSingleNode("language") == null || node.SelectSingleNode("language").Attributes["ver"] == null) data.fontVersion = string.Empty;
			else data.fontVersion = (node.SelectSingleNode("language").Attributes["ver"]).Value;
			
			if(node.SelectSingleNode("normal") == null) data.normalFontName = string.Empty;
			else data.normalFontName = (node.SelectSingleNode("normal")).InnerText;
			
			if(node.SelectSingleNode("normal") == null || node.SelectSingleNode("normal").Attributes["fonttype"] == null) data.normalFontType = string.Empty;
			else data.normalFontType = (node.SelectSingleNode("normal").Attributes["fonttype"]).Value;
			
			if(node.SelectSingleNode("bold") == null) data.boldFontName = string.Empty;
			else data.boldFontName = (node.SelectSingleNode("bold")).InnerText;
			
			if(node.SelectSingleNode("bold") == null || node.SelectSingleNode("bold").Attributes["fonttype"] == null) data.boldFontType = string.Empty;
			else data.boldFontType = (node.SelectSingleNode("bold").Attributes["fonttype"]).Value;
			
			if(node.SelectSingleNode("bundleurl") == null) data.bundleUrl = string.Empty;
			else data.bundleUrl = (node.SelectSingleNode("bundleurl")).InnerText;
			
			// The first node for a language wins; later duplicates are logged and skipped.
			if (fontDataTable.ContainsKey (data.language))
			{
				PDebug.Log("이미 가지고 있는 KEY : " + data.language);
				continue;
			}
			
			fontDataTable.Add(data.language, data);
		}
	}
	
	public int GetFontDataCount()
	{
		if(fontDataTable == null)
			return 0;
		
		return fontDataTable.Count;
	}

	public FontData GetFontData(string fontLang)
	{
		FontData retFontData;
		// An unknown language or an empty table returns a freshly constructed FontData instead of
		// null; callers check its language field to tell the cases apart.
		retFontData = new FontData();

		if(fontDataTable.Count > 0)
		{
			if (fontDataTable.ContainsKey(fontLang))
			{
				retFontData = fontDataTable[fontLang];
			}
		}

		return retFontData;
	}
}
