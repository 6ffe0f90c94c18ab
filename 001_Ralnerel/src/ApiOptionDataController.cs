/*
 * Loads network options for each endpoint (type, url, retry flag, time-out, retry count) from a
 * localized XML text asset into a table keyed by url text. Parsing clears the table and adds one
 * entry built from root/default_option. It then adds one entry for each root/api node whose fields
 * are all present and parse. BaseApiRequest.SetOptionData looks entries up by endpoint path and
 * falls back to the key default, so it finds the default entry only when that entry's url element
 * reads default. Requests read this shared table when they are built, so Parsing has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ApiOptionDataController
{

	/// <summary>
	/// Keys are each entry's url text, e.g. /sen/quest/questRequest, which matches the form
	/// SetOptionData derives; a key is never added twice.
	/// </summary>
	private Dictionary<string, ApiOptionData> apiOptionDataTable = new Dictionary<string, ApiOptionData>();

	public Dictionary<string, ApiOptionData> ApiOptionDataTable {
		get {
			return apiOptionDataTable; 
		}
	}

	/// <summary>
	/// Tries the asset for the current service language first and then the default language;
	/// returns null if neither exists.
	/// </summary>
	public TextAsset GetTextAsset ()
	{
		TextAsset xmlDocument = Pritevio.Obbevo.Resource.GetTextAsset ("dla_API_option_" + Ralnerel.RalnerelApplicationContext.GetConext ().GetServiceEnvironments ().language);

		if (xmlDocument == null) {
			xmlDocument = Pritevio.Obbevo.Resource.GetTextAsset ("dla_API_option_" + OBBEVOServiceClient.defaultLanguage);
		}

		return xmlDocument;
	}

	public void Parsing ()
	{
		apiOptionDataTable.Clear ();

		XmlDocument xmlDocument = new XmlDocument ();

		xmlDocument.LoadXml (GetTextAsset ().text.Trim ());

		// Fallback values used when the default node or one of its children is missing.
		string urlType = "default";
		string urlString = "default";

		bool urlRetry = false;
		float urlTimeOut = 10.0f;
		int urlRetryMaxCount = 0;

		XmlNode defaultNode = xmlDocument.SelectSingleNode ("root/default_option");

		ApiOptionData apiOptionData = new ApiOptionData ();

		// Without a default_option node, only the built-in entry is added under key default, and
		// no api node is read.
		if (defaultNode == null) {
			apiOptionData.type = urlType;
			apiOptionData.url = urlString;

			apiOptionData.retry = urlRetry;
			apiOptionData.time_out = urlTimeOut;
			apiOptionData.retry_max_count = urlRetryMaxCount;

			apiOptionDataTable.Add (urlString, apiOptionData);

			return;
		} else {
			XmlNode typeNode = defaultNode.SelectSingleNode ("type");
			urlType = typeNode != null ? typeNode.InnerText : urlType;

			XmlNode urlNode = defaultNode.SelectSingleNode ("url");
			urlString = urlNode != null ? urlNode.InnerText : urlString;

			XmlNode retryNode = defaultNode.SelectSingleNode ("retry");
			if (retryNode != null) {
				// A failed TryParse leaves urlRetry false, so an unparseable retry value means no
				// retry.
				if (bool.TryParse (retryNode.InnerText, out urlRetry)) {
					PDebug.TalrerenLog ("bool.TryParse success : " + urlRetry);
				} else {
					PDebug.TalrerenLog ("bool.TryParse fail : " + urlRetry);
				}
			}

			XmlNode timeOutNode = defaultNode.SelectSingleNode ("time_out");
			if (timeOutNode != null) {
				if (float.TryParse (timeOutNode.InnerText, out urlTimeOut)) {
					PDebug.TalrerenLog ("float.TryParse success : " + urlTimeOut);
				} else {
					// TryParse sets 0 on failure, so the 10 second fallback is restored
					// explicitly.
					urlTimeOut = 10.0f;
					PDebug.TalrerenLog ("float.TryParse fail : " + urlTimeOut);
				}
			}

			XmlNode retryMaxCountNode = defaultNode.SelectSingleNode ("retry_max_count");
			if (retryMaxCountNode != null) {
				// On failure the count stays 0, which means no retries.
				if (int.TryParse (retryMaxCountNode.InnerText, out urlRetryMaxCount)) {
					PDebug.TalrerenLog ("int.TryParse success : " + urlRetryMaxCount);
				} else {
					PDebug.TalrerenLog ("int.TryParse fail : " + urlRetryMaxCount);
				}
			}

			apiOptionData.type = urlType;
			apiOptionData.url = urlString;

			apiOptionData.retry = urlRetry;
			apiOptionData.time_out = urlTimeOut;
			apiOptionData.retry_max_count = urlRetryMaxCount;

			// The table was cleared at the start, so this first Add cannot collide.
			apiOptionDataTable.Add (urlString, apiOptionData);

		}

		XmlNodeList apiNodeList = xmlDocument.SelectNodes ("root/api");

		// Every field must be present and parseable; the first missing or bad one skips the whole
		// node rather than falling back to defaults.
		foreach (XmlNode apiNode in apiNodeList) {

			urlType = "default";
			urlString = "default";

			urlRetry = false;
			urlTimeOut = 10.0f;
			urlRetryMaxCount = 0;

			apiOptionData = new ApiOptionData ();

			if (apiNode.SelectSingleNode ("type") == null) {
				continue;
			}
			apiOptionData.type = apiNode.SelectSingleNode ("type").InnerText;

			if (apiNode.SelectSingleNode ("url") == null) {
				continue;
			}
			apiOptionData.url = apiNode.SelectSingleNode ("url").InnerText;

			if (apiNode.SelectSingleNode ("retry") == null) {
				continue;
			}

			if (bool.TryParse (apiNode.SelectSingleNode ("retry").InnerText, out urlRetry)) {
				apiOptionData.retry = urlRetry;
			} else {
				continue;
			}

			if (apiNode.SelectSingleNode ("time_out") == null) {
				continue;
			}

			if (float.TryParse (apiNode.SelectSingleNode ("time_out").InnerText, out urlTimeOut)) {
				apiOptionData.time_out = urlTimeOut;

			} else {
				continue;
			}

			if (apiNode.SelectSingleNode ("retry_max_count") == null) {
				continue;
			}

			if (int.TryParse (apiNode.SelectSingleNode ("retry_max_count").InnerText, out urlRetryMaxCount)) {
				apiOptionData.retry_max_count = urlRetryMaxCount;

			} else {
				continue;
			}

			if (apiNode.SelectSingleNode ("url") == null) {
				continue;
			}
			string key = apiOptionData.url;
			ApiOptionData value = apiOptionData;

			// The first entry for a url wins; later ones, including one equal to the default's
			// url, are logged and dropped.
			if (apiOptionDataTable.ContainsKey (key)) {
				PDebug.TalrerenLog ("이미 가지고 있는 KEY : " + key);
			} else {
				apiOptionDataTable.Add (key, value);
			}

		}


	}

}
