/*
 * Holds an id-to-text table loaded from XML, keyed in lowercase, and looks up strings with
 * optional placeholder substitution.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class CouponStringTableController {
	private Dictionary<string, string> table = new Dictionary<string, string>() ;
	
	/// <summary>
	/// Ids are lowered on lookup, so matching ignores case. An unknown id returns the lowered id
	/// itself.
	/// </summary>
	public string ReturnId(string id) {
		string idtolower = id.ToLower() ;
		if(!table.ContainsKey(idtolower)) {
			return idtolower ;
		}
		
		return table[idtolower] ;
	}
	
	public string ReturnId(string id, params string[] param) {
		string idtolower = id.ToLower() ;
		if(!table.ContainsKey(idtolower)) {
			return idtolower ;
		}
		
		string retSt = table[idtolower] ;
		// Placeholders are numbered from zero. For example, text "Hi [p0], [p1]" with params "A"
		// and "B" gives "Hi A, B". An unknown id returns before any substitution.
		for(int i=0;i<param.Length;i++) {
			string str = "[p" + i + "]" ;
			retSt = retSt.Replace(str, param[i]) ;
		}
		return retSt ;
	}
	
	public void SetXML(string xmlData) {
		XmlDocument doc = new XmlDocument() ;
		doc.XmlResolver = null ;
		doc.LoadXml(xmlData);
		
		XmlNodeList row = doc.SelectNodes("data/string") ;
		int size = row.Count ;
		
		for(int i = 0 ; i < size ; ++i){
			XmlNode node = row[i] ;
			string id = node.SelectSingleNode("id").InnerText.Trim().ToLower();
			id = id.ToLower() ;
			string content = "content 값이 없음." ;
			if(node["content"] != null)
				content = node["content"].InnerText ;
			
			// The first entry for an id wins and later duplicates are ignored, so repeated SetXML
			// calls only add new ids.
			if(!table.ContainsKey(id)) {
				table.Add(id, content);
			}
		}
	}
}
