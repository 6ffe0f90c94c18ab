using UnityEngine;
using System.Collections.Generic;

public class PermissionController : MonoBehaviour
{
	const string TYPE_FREE = "free";
	const string TYPE_DAILY_FREE = "daily";

	public void RequestPermission(BaseApiRequest.delegateCallBackEvent callBack)
	{
		ApiRequestPermission request = new ApiRequestPermission(callBack);
		PritevioPlatform.PostRequest(request);
	}

	// 레벨의 모든 에피소드가 열려 있어야 레벨 권한이 있다
	public bool IsLevelPermission(int level)
	{
		List<LevelPermissionData> levelList = PritevioPlatform.PermissionManager.GetLevelPermissionList();

		for (int i = 0; i < levelList.Count; i++)
		{
			int levelId;
			if (int.TryParse(levelList[i].lvID, out levelId) == false || levelId != level)
				continue;

			if (levelList[i].totalEpCount > 0 && levelList[i].availableEpCount >= levelList[i].totalEpCount)
				return true;
		}

		return false;
	}

	public bool IsEpisodePermission(string episodeId)
	{
		EpisodePermissionData episodePermission = GetEpisodePermissionData(episodeId);

		if (episodePermission == null)
			return false;

		return episodePermission.isUse && episodePermission.isAvailable;
	}

	public bool IsFreePermission(string episodeId)
	{
		return IsEpisodePermissionType(episodeId, TYPE_FREE);
	}

	public bool IsDailyFreePermission(string episodeId)
	{
		return IsEpisodePermissionType(episodeId, TYPE_DAILY_FREE);
	}

	bool IsEpisodePermissionType(string episodeId, string type)
	{
		EpisodePermissionData episodePermission = GetEpisodePermissionData(episodeId);

		if (episodePermission == null)
			return false;

		if (episodePermission.isUse == false || episodePermission.isAvailable == false)
			return false;

		return episodePermission.type == type;
	}

	EpisodePermissionData GetEpisodePermissionData(string episodeId)
	{
		if (string.IsNullOrEmpty(episodeId))
			return null;

		List<LevelPermissionData> levelList = PritevioPlatform.PermissionManager.GetLevelPermissionList();

		for (int i = 0; i < levelList.Count; i++)
		{
			if (levelList[i].stepList == null) continue;

			for (int j = 0; j < levelList[i].stepList.Count; j++)
			{
				List<EpisodePermissionData> epList = levelList[i].stepList[j].epList;

				if (epList == null) continue;

				for (int k = 0; k < epList.Count; k++)
				{
					if (epList[k].epID == episodeId)
						return epList[k];
				}
			}
		}

		return null;
	}
}
