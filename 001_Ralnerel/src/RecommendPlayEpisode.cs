/*
 * Builds a recommendation for the next episode. Callers reset the data and record the last played
 * and cleared episode ids, then call SetupRecommendPlayEpisode. That call has the sequence data
 * controller fill in the recommended episode, then sets the type and step by comparing step ids.
 * IsFlowClearEp combines the cleared list with a flag set from outside.
 */
using UnityEngine;
using System.Linq;


public class RecommendPlayEpisode : MonoBehaviour
{
    #region public method

    public bool isRecommend
    {
        get;
        set;
    }

    private RecommendData recommendData = new RecommendData();

    #endregion

    #region private method
    /// <summary>
    /// Starts true, so IsFlowClearEp depends only on the data until SetIsFlowClearEp changes it.
    /// </summary>
    bool isClearEp = true;
    #endregion

    public void InitializationRecommendData()
    {
        // A new object replaces the old one; references taken earlier through GetRecommendData
        // keep the old data.
        recommendData = null;
        recommendData = new RecommendData();
    }

    public void AddLastPlayEpidAtRecommendData(string epId)
    {
        recommendData.lastPlayEpId = epId;
    }

    public void AddClearEpidAtRecommendData(string clearEpId)
    {
        recommendData.clearEpIdList.Add(clearEpId);
    }

    public RecommendData GetRecommendData()
    {
        return recommendData;
    }

    public void SetupRecommendPlayEpisode()
    {
        // The object returned by the controller replaces the local one.
        recommendData = PritevioPlatform.GetTableData().GetSequenceDataController().GetRecommendData(recommendData);
        SetRecommendDataState(recommendData);
    }
    
    private void SetRecommendDataState(RecommendData recommendData)
    {
        // An episodeAllPass result is left as returned, with no step lookup.
        if(recommendData.recommendType == RecommendType.episodeAllPass)
        {
            return;
        }
        
        if(!string.IsNullOrEmpty(recommendData.lastPlayEpId))
        {                       
            string lastPlayStepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(recommendData.lastPlayEpId); 
            string recommendStepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(recommendData.recommendEpId);
            
            // The same step for the last played and recommended episodes gives episodeDetailType,
            // and a different step gives stepType. No last played episode gives defaultStartType.
            // Each case stores the recommended episode's step.
            if(lastPlayStepId == recommendStepId)
            {
                recommendData.recommendStepId = recommendStepId;
                recommendData.recommendType = RecommendType.episodeDetailType;
            }
            else
            {
                recommendData.recommendStepId = recommendStepId;
                recommendData.recommendType = RecommendType.stepType;
            }
        }
        else
        {
            string defaultStepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(recommendData.recommendEpId); 
            recommendData.recommendType = RecommendType.defaultStartType;
            recommendData.recommendStepId = defaultStepId;
        }
    }

    public bool IsFlowClearEp()
    {
        if(recommendData == null)
        {
            return false;
        }

        if(recommendData.clearEpIdList.Count <=0)
        {
            return false;
        }
        return isClearEp;
    }

    public void SetIsFlowClearEp(bool isFlow)
    {
        isClearEp = isFlow;
    }
}
