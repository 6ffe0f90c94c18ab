/*
 * Holds the reply of an episode clear history request for one profile.
 */
using UnityEngine;

public class EpisodeClearHistoryResultData : ApiResultData
{
    public EpisodeClearData[] episodeClearDataArray;
    public string episodeClearList;
    public string profileId;
}
