using UnityEngine;

public class ReportController : MonoBehaviour
{
    private bool checkReportApi;

    //소개팅 클리어 후 추천 이미지 리포트 전까지 사용
    public string epType;
    public string episodeId;
    public string epTitle;

    public bool CheckReportApi()
    {
        return this.checkReportApi;
    }

    public void SetCheckReportApi(bool value)
    {
        this.checkReportApi = value;
    }

    /// <summary>
    /// 컨텐츠 서버의 통계 사용자 기간 점수값
    /// </summary>
    /// <param name="pfId"></param>
    /// <param name="startDate"></param>
    /// <param name="EndDate"></param>
    /// <param name="statisticsType"></param>
    public void ReportStatisticsPlayPeriod(string pfId, string startDate, string EndDate, string statisticsType)
    {
        string[] customTag = new string[2]{pfId, statisticsType};

        this.checkReportApi = true;
        ApiRequestStatisticsPlay apiRequest = new ApiRequestStatisticsPlay(customTag, pfId, startDate, EndDate,
                                                                            this.ReportStatisticsPlayPeriodResultFunc);
        PritevioPlatform.PostRequest(apiRequest);
    }

    private void ReportStatisticsPlayPeriodResultFunc(ApiResultData aRd)
    {
        StatisticsRangeResultData result = aRd as StatisticsRangeResultData;
        PritevioPlatform.GetReportManager().SetStatisticsRangeResultData(result);
    }

    /// <summary>
    /// 컨텐츠 서버의 통계 Rank
    /// </summary>
    /// <param name="pfId"></param>
    /// <param name="startDate"></param>
    /// <param name="EndDate"></param>
    /// <param name="statisticsType"></param>
    public void ReportStatisticsRank(string pfId, string startDate, string EndDate, string statisticsType)
    {
        string[] customTag = new string[2]{pfId, statisticsType};
        checkReportApi = true;
        ApiRequestStatisticsRank apiRequest = new ApiRequestStatisticsRank(customTag, pfId, startDate, EndDate,
                                                                            ReportStatisticsRankResultFunc);
        PritevioPlatform.PostRequest(apiRequest);
    }

    private void ReportStatisticsRankResultFunc(ApiResultData aRd)
    {
        StatisticsRankResultData result = aRd as StatisticsRankResultData;
        PritevioPlatform.GetReportManager().SetStatisticsRankResultData(result);
    }

    //소개팅 클리어 후 추천 이미지 리포트 전까지 사용
    public void EpisodePlayHistory(string pfId)
    {
        ApiRequestEpisodeClearHistory apiRequest = new ApiRequestEpisodeClearHistory(pfId,
                                                                                     EpisodePlayHistoryResultFunc);

        PritevioPlatform.PostRequest(apiRequest);
    }

    // 소개팅 클리어 후 추천 이미지 리포트 전까지 사용
    public void EpisodePlayHistoryResultFunc(ApiResultData aRd)
    {
        EpisodeClearHistoryResultData result = aRd as EpisodeClearHistoryResultData;

        if (result.Success() && result.episodeClearDataArray.Length > 0)
        {
            //소개팅 클리어 후 추천 이미지 리포트 전까지 사용
            string recentPlayEpId = result.episodeClearDataArray[0].episodeId;

            EpisodeData temp = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(recentPlayEpId);
            episodeId = temp.ep_id;
            epType = temp.rpt_novoca;
            epTitle = temp.ep_title;
        }
    }
}
