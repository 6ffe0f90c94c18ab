/*
 * Builds the key-value table of request parameters for a version check. The constructor stores its
 * three values, then calls the virtual WepParameterSet and DebugLog. Subclass overrides of these
 * two run before the subclass constructor body. The table is returned by reference, and adding a
 * key that already exists throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebParameterConForVerCheck
{
	protected string appId;
	protected string clientUid;
	protected string os;
	protected string cVer;
	protected string accountId;
	protected string aaToken;
	protected string userId;
	protected string uaToken;
	
	protected Dictionary<string, string> webParameterTable = new Dictionary<string, string>();
	
	public WebParameterConForVerCheck(string mAppId, string mClientUid, string mOs)
	{
		appId = mAppId;
		clientUid = mClientUid;
		os = mOs;
		WepParameterSet();
		DebugLog();

	}
	
	/// <summary>
	/// Дебаг용.... ㅠ.ㅠ
	/// </summary>
	/// <returns>The parameter table.</returns>
	public Dictionary<string, string> GetParameterTable()
	{
		return webParameterTable;
	}
	
	//상속받은 WpcAppVerCheck에서 다시 파라매터게속
	protected virtual void WepParameterSet()
	{
		webParameterTable.Add("app_id", appId);
		webParameterTable.Add("client_uid", clientUid);
		webParameterTable.Add("os", os);
	}

	protected virtual void DebugLog()
	{
		// Indexing needs all three keys from WepParameterSet; if one is missing,
		// KeyNotFoundException is thrown.
		string a = webParameterTable["app_id"];
		string b = webParameterTable["client_uid"];
		string c = webParameterTable["os"];
		
		Debug.Log("app_id : " + a + ", client_uid : " + b + ", os : " + c);

	}
}
