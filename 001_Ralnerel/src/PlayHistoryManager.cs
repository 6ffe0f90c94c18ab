/*
 * Caches each profile's server play history by profile id and answers whether an episode has been
 * played by the currently selected profile, optionally also trusting a per-episode flag kept in
 * PlayerPrefs. History arrives through SetPlayHistoryDataArray, and every lookup first resolves
 * the current profile id through the platform's profile manager, so a profile whose history was
 * never set reports not played. It also keeps a daily episode play counter and per-level
 * played-once flags in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayHistoryManager : MonoBehaviour {

	private RecommendPlayEpisode recommendPlayEpisode;
	public PlayHistoryOffline playHistoryOffLineModeManager;

	/// <summary>
	/// Keyed by profile id; each value is the whole history array last received for that profile
	/// and is replaced, never merged.
	/// </summary>
	private Dictionary<string, PlayHistoryData[]> dictionaryPlayHistory = new Dictionary<string, PlayHistoryData[]>();

	void Awake()
	{
		playHistoryOffLineModeManager = GetComponent<PlayHistoryOffline>();
		recommendPlayEpisode = GetComponent<RecommendPlayEpisode>();
	}

	public void ResetPritevioPlatform()
	{
		dictionaryPlayHistory.Clear();
	}

	public PlayHistoryOffline GetPlayHistoryOffLineModeManager()
	{
		return playHistoryOffLineModeManager;
	}

	public RecommendPlayEpisode GetRecommendPlayEpisode()
	{
		return recommendPlayEpisode;
	}

	public void SetPlayHistoryDataArray(string profileId, PlayHistoryData[] pPlayHistoryDataArray)
	{
		// A null array is ignored, so the previous history for that profile stays in place.
		if (pPlayHistoryDataArray == null)
		{
			return;
		}

		if (dictionaryPlayHistory.ContainsKey(profileId))
		{
			dictionaryPlayHistory.Remove(profileId);
			dictionaryPlayHistory.Add(profileId, pPlayHistoryDataArray);
		}
		else
		{
			dictionaryPlayHistory.Add(profileId, pPlayHistoryDataArray);
		}
	}

	public void SetLocalPlayHistoryData(string epId)
	{
		// The flag key joins account id, current profile id and episode id with commas, so the
		// same episode is tracked separately per account and profile.
		PlayerPrefs.SetInt("LocalHistoryData," + PritevioPlatform.GetAccountManager().GetAccountId() + "," + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId() + "," + epId, 1);
	}

	public bool GetLocalPlayHistoryData(string epId)
	{
		int localData = PlayerPrefs.GetInt("LocalHistoryData," + PritevioPlatform.GetAccountManager().GetAccountId() + "," + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId() + "," + epId,0);

		if (localData == 1)
		{
			return true;
		}

		return false;
	}

	public bool GetLearningProgress(string epId)
	{
		string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

		if (dictionaryPlayHistory == null)
		{
			return false;
		}

		if (dictionaryPlayHistory.ContainsKey(profileId))
		{
			PlayHistoryData[] dataBundle;
			if (dictionaryPlayHistory.TryGetValue(profileId, out dataBundle))
			{
				// The first entry with a matching episode id decides the answer; play_count is
				// compared as a string, so only exactly "0" means not played and any other value,
				// including an empty string, counts as played.
				for (int i = 0; i < dataBundle.Length; i++)
				{
					if (dataBundle[i].episode_id == epId)
					{
						if (dataBundle[i].play_count != "0")
						{
							return true;
						}
						return false;
					}
				}
			}
			return false;
		}
		else
		{
			return false;
		}
	}

	public PlayHistoryData GetTargetEpIdPlayHistoryData(string epId)
	{
		string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

		if (dictionaryPlayHistory == null)
		{
			// Misses return a new empty PlayHistoryData instead of null, so callers can read its
			// fields without a null check.
			return new PlayHistoryData();
		}

		if (dictionaryPlayHistory.ContainsKey(profileId))
		{
			PlayHistoryData[] dataBundle;
			if (dictionaryPlayHistory.TryGetValue(profileId, out dataBundle))
			{
				for (int i = 0; i < dataBundle.Length; i++)
				{
					if (dataBundle[i].episode_id == epId)
					{
						return dataBundle[i];
					}
				}
			}
			return new PlayHistoryData();
		}
		else
		{
			return new PlayHistoryData();
		}
	}

	public bool GetLearningProgress(string epId, bool bCombineLocalHistoryData)
	{
		string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

		// When combining is requested, a local flag of 1 returns true even if the server history
		// shows zero plays or has no entry.
		if (bCombineLocalHistoryData && GetLocalPlayHistoryData(epId))
		{
			return true;
		}

		if (dictionaryPlayHistory.ContainsKey(profileId))
		{
			PlayHistoryData[] dataBundle;
			if (dictionaryPlayHistory.TryGetValue(profileId, out dataBundle))
			{
				for (int i = 0; i < dataBundle.Length; i++)
				{
					if (dataBundle[i].episode_id == epId)
					{
						if (dataBundle[i].play_count != "0")
						{
							return true;
						}
						return false;
					}
				}
			}
			return false;
		}
		else
		{
			return false;
		}
	}

	public void QuestTotalPlayCheck()
	{
		string currentDate = System.DateTime.Today.ToShortDateString();
		// A missing date key defaults to today, so with no stored date the counter is never reset
		// here.
		string resultDate = PlayerPrefs.GetString("EpisodeTotalPlayDate", System.DateTime.Today.ToShortDateString());

		if(currentDate != resultDate)
		{
			PlayerPrefs.SetInt("EpisodeTotalPlayCount", 0);
		}
	}

	public void QuestTotalPlayAdd()
	{
		string currentDate = System.DateTime.Today.ToShortDateString();
		string resultDate = PlayerPrefs.GetString("EpisodeTotalPlayDate", System.DateTime.Today.ToShortDateString());

		// On a new day the counter is reset to 0 and this play is not counted; on the same day it
		// is incremented, for example 2 becomes 3.
		if(currentDate != resultDate)
		{
			PlayerPrefs.SetInt("EpisodeTotalPlayCount", 0);
		}
		else
		{
			int getCount = PlayerPrefs.GetInt("EpisodeTotalPlayCount", 0);
			getCount++;
			PlayerPrefs.SetInt("EpisodeTotalPlayCount", getCount);
		}
	}

	public void QuestCompleteLevelPlayAtleastOneEpisode(string epId)
	{
		if(string.IsNullOrEmpty(epId))
		{
			return;
		}

		int level = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(epId);

		// Only levels 1 to 4 set a flag; any other level returned for the episode leaves
		// PlayerPrefs untouched.
		if(level == 1)
		{
			PlayerPrefs.SetInt("Lv1EpisodePlayOnce", 1);
		}
		else if(level == 2)
		{
			PlayerPrefs.SetInt("Lv2EpisodePlayOnce", 1);
		}
		else if(level == 3)
		{
			PlayerPrefs.SetInt("Lv3EpisodePlayOnce", 1);
		}
		else if(level == 4)
		{
			PlayerPrefs.SetInt("Lv4EpisodePlayOnce", 1);
		}
	}
}
