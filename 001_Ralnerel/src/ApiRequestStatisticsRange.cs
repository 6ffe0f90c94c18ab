/*
 * Result holders for the statistics requests. In the rank request, profileID and
 * resultStatisticsType come from the request's own parameters, not from the reply.
 */
using UnityEngine;


public class StatisticsRangeResultData : ApiResultData
{
    public string profileID = string.Empty;
    public string resultStatisticsType = string.Empty;
    public StatisticsData playTimeAverageData = new StatisticsData();
    public StatisticsData playCountAverageData = new StatisticsData();
}

public class StatisticsRankResultData : ApiResultData
{
    public string profileID = string.Empty;
    public string resultStatisticsType = string.Empty;
    public RankEpisodeData playRankEpisodeData = new RankEpisodeData();
}
