using UnityEngine;
using System;
using System.Collections;
using System.Xml;

/// <summary>
/// 주소의 XML 을 받아온다 (WWW GET). 코루틴은 호출한 MonoBehaviour 에서 돈다.
/// </summary>
public class HTTPXMLDataLoader
{
	public void Load(MonoBehaviour mono, string url, Action<HTTPXMLDataLoaderResult> onComplete)
	{
		mono.StartCoroutine(LoadCoroutine(url, onComplete));
	}

	private IEnumerator LoadCoroutine(string url, Action<HTTPXMLDataLoaderResult> onComplete)
	{
		HTTPXMLDataLoaderResult result = new HTTPXMLDataLoaderResult();

		WWW www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			result.data = www.text;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(result.data);
				result.xml = doc;
				result.complete = true;
			}
			catch (XmlException e)
			{
				PDebug.Log("HTTPXMLDataLoader : " + url + " is not XML : " + e.Message);
			}
		}
		else
		{
			PDebug.Log("HTTPXMLDataLoader : " + url + " : " + www.error);
		}
		www.Dispose();

		if (onComplete != null)
		{
			onComplete(result);
		}
	}
}
