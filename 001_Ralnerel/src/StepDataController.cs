/*
 * Reads step entries from a language-specific XML resource, falling back to the default language,
 * into a table keyed by step id. Parsing rebuilds the table from scratch on each call, and
 * GetStepData returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Ralnerel;
using Pritevio.Obbevo;

public class StepDataController
{
	private Dictionary<string, StepData> stepDataTable = new Dictionary<string, StepData>();

	public StepDataController()
	{
	}

	private TextAsset GetTextAsset()
	{
		TextAsset textAsset = Resource.GetTextAsset("step_obbevo_" + RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
		if (textAsset == null) {
			textAsset = Resource.GetTextAsset("step_obbevo_" + OBBEVOServiceClient.defaultLanguage);
		}
		return textAsset;
	}
	
	public void Parsing()
	{
		// note:	Singleton 의 리셋으로 xml 을 다시 읽게 됨으로, 기존에 쌓인 데이타를 제거.
		stepDataTable.Clear();
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		TextAsset txtAssets = GetTextAsset();
		xmlDoc.LoadXml(txtAssets.text.Trim());
		
		XmlNodeList xnList = xmlDoc.SelectNodes("root/step");
		
		foreach (XmlNode xn in xnList) {
			StepData data = new StepData();
			
			// Each step node needs step_id, step_title and step_headline children.
			data.step_id = xn.SelectSingleNode("step_id").InnerText;
			data.step_title = xn.SelectSingleNode("step_title").InnerText;
			data.step_headline = xn.SelectSingleNode("step_headline").InnerText;
			
			// On a duplicate step_id the first entry wins; later ones are only logged.
			if (stepDataTable.ContainsKey(data.step_id)) {
				PDebug.Log("이미 가지고 있는 KEY : " + data.step_id);
				continue;
			}
			
			stepDataTable.Add(data.step_id, data);
		}
	}
	
	public int GetStepDataCount()
	{
		if (stepDataTable == null)
		{
			return 0;
		}
		
		return stepDataTable.Count;
	}
	
	public StepData GetStepData(string stepId)
	{
		StepData data = null;
		
		if (stepDataTable.ContainsKey(stepId) == true)
		{
			data = stepDataTable[stepId];
		}
		
		return data;
	}
}
