/*
 * Chapter and collection state of the episode being played, on the AppMgr object. Every flag is
 * kept in PlayerPrefs under "Mgr_Episode.<episode>.<flag>", the episode being the part of
 * World.loadedLevelName before its first '_', so each episode home scene reads its own state
 * across sessions. SetSuccessChapter marks that a chapter was just finished (the scene changer
 * calls it on the way to the map), and the home scene checks and resets it. The collection flags
 * are written by the collection boxes and saved when a level loads or the app pauses or quits.
 */
using UnityEngine;

public class Mgr_Episode : MonoBehaviour
{
	public bool bCollectionMode = false;
	public int countCollections = 5;	// 에피소드 홈의 수집 아이템 수

	bool[] collections;
	string collectionsEpisode;

	public bool bClearChapter
	{
		get { return GetFlag("ClearChapter"); }
		set { SetFlag("ClearChapter", value); }
	}

	public bool bFirstStarWorld
	{
		get { return GetFlag("FirstStarWorld"); }
		set { SetFlag("FirstStarWorld", value); }
	}

	public bool bMeetFriend
	{
		get { return GetFlag("MeetFriend"); }
		set { SetFlag("MeetFriend", value); }
	}

	public bool[] checkSuccessCollections
	{
		get
		{
			string episode = GetEpisodeName();
			if(collections == null || collectionsEpisode != episode)
			{
				SaveCollections();
				LoadCollections(episode);
			}
			return collections;
		}
	}

	//------------------------------------------
	// 챕터 성공
	public void SetSuccessChapter()
	{
		SetFlag("SuccessChapter", true);
		SaveCollections();
	}

	public bool CheckSuccessChapter()
	{
		return GetFlag("SuccessChapter");
	}

	public void ResetSuccessChapter()
	{
		SetFlag("SuccessChapter", false);
	}

	//------------------------------------------
	// 수집
	public bool CheckSuccessCollection()
	{
		foreach(bool collected in checkSuccessCollections)
		{
			if(!collected) return false;
		}
		return true;
	}

	public bool CheckNothingCollection()
	{
		foreach(bool collected in checkSuccessCollections)
		{
			if(collected) return false;
		}
		return true;
	}

	void LoadCollections(string episode)
	{
		collectionsEpisode = episode;
		collections = new bool[countCollections];
		for(int i = 0; i < collections.Length; i++)
			collections[i] = PlayerPrefs.GetInt(GetKey(episode, "Collection" + i), 0) != 0;
	}

	void SaveCollections()
	{
		if(collections == null)
			return;

		for(int i = 0; i < collections.Length; i++)
			PlayerPrefs.SetInt(GetKey(collectionsEpisode, "Collection" + i), collections[i] ? 1 : 0);
		PlayerPrefs.Save();
	}

	void OnLevelWasLoaded(int level)
	{
		SaveCollections();
	}

	void OnApplicationPause(bool pause)
	{
		if(pause) SaveCollections();
	}

	void OnApplicationQuit()
	{
		SaveCollections();
	}

	//------------------------------------------
	bool GetFlag(string flag)
	{
		return PlayerPrefs.GetInt(GetKey(GetEpisodeName(), flag), 0) != 0;
	}

	void SetFlag(string flag, bool value)
	{
		PlayerPrefs.SetInt(GetKey(GetEpisodeName(), flag), value ? 1 : 0);
		PlayerPrefs.Save();
	}

	static string GetKey(string episode, string flag)
	{
		return "Mgr_Episode." + episode + "." + flag;
	}

	static string GetEpisodeName()
	{
		string level = World.loadedLevelName;
		if(string.IsNullOrEmpty(level))
			level = Application.loadedLevelName;
		if(string.IsNullOrEmpty(level))
			return string.Empty;

		int index = level.IndexOf('_');
		return index > 0 ? level.Substring(0, index) : level;
	}
}
