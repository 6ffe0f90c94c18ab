using UnityEngine;
using System.Collections.Generic;

// 추천 앱(다운로드 유도 팝업) 선택
public class DownloadAppCheck
{
	const string MY_APP_ID = "1000000001";

	private static DownloadAppCheck instance;

	public static DownloadAppCheck Instance
	{
		get
		{
			if (instance == null)
				instance = new DownloadAppCheck();

			return instance;
		}
	}

	private string recommendRandomAppId = string.Empty;

	private DownloadAppCheck()
	{
	}

	// 자기 앱을 뺀 추천 앱 중 하나를 무작위로 고른다
	public string GetRecommendRandomAppId()
	{
		List<string> appIdList = new List<string>();
		MoreAppsData[] moreAppsDataBundle = MoreAppsDataController.GetMoreAppsDataBundle();

		for (int i = 0; i < moreAppsDataBundle.Length; i++)
		{
			string appId = moreAppsDataBundle[i].moreapps_id;

			if (string.IsNullOrEmpty(appId) || appId == MY_APP_ID)
				continue;

			appIdList.Add(appId);
		}

		if (appIdList.Count == 0)
			recommendRandomAppId = string.Empty;
		else
			recommendRandomAppId = appIdList[Random.Range(0, appIdList.Count)];

		return recommendRandomAppId;
	}

	public bool CanOpenLeadDownloadPopup()
	{
		return !string.IsNullOrEmpty(recommendRandomAppId);
	}
}
