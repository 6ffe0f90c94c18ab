/*
 * Sends play action logs to the server: an episode start log, an episode end log, and bundles of
 * offline history logs. Both episode logs carry the current episode id. For bundles, the caller
 * first sets how many bundle requests a batch will send. Each bundle reply, success or not, bumps
 * a shared counter, and the flow moves to the episode play history step once the counter equals
 * that number. A successful bundle reply also deletes the offline history file.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionLogController : MonoBehaviour
{
    public const string EPISODE_START = "ep_start";
    public const string EPISODE_END = "ep_end";

    /// <summary>
    /// Cleared at each episode start that reaches the network; nothing in this class adds to it.
    /// </summary>
    public List<float> chapterPlayTimeList = new List<float>();

    /// <summary>
    /// Number of bundle replies that ends the batch, set by SetActionLogBundleRequestCounting.
    /// </summary>
    int actionLogBundleRequestCounting;
    int currentBundleLogCount;

    public void SetActionLogBundleRequestCounting(int num)
    {
        // Resets the reply counter so a new batch counts from zero. Call this before the batch's
        // ActionLogBundle calls; otherwise the old count carries over and the equality check may
        // never match.
        currentBundleLogCount = 0;
        this.actionLogBundleRequestCounting = num;
    }

    public void ActionLogBundle(string profileId, string offHistoryStrArrParseJson, BaseApiRequest.delegateCallBackEvent ResultFunc)
    {
        ApiRequestActionLogBundle api = new ApiRequestActionLogBundle(
            profileId,
            offHistoryStrArrParseJson,
            ResultFunc,
            ResultFuncActionLogBundle);

        // The request carries two callbacks, the caller's ResultFunc and ResultFuncActionLogBundle
        // below.
        PritevioPlatform.PostRequest(api);
    }

    private void ResultFuncActionLogBundle(ApiResultData aRd)
    {
        if (aRd.Success()) {
            // Deletes the offline history file on any successful bundle, whatever the other
            // bundles in the batch returned.
            PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetPlayHistoryOffLineModeManager().DeleteHistoryFile();

        }else{
            PDebug.Log("ResultFuncActionLogBundle : fail, " + aRd.res);
        }

        // Counted for failures as well, so a failed bundle does not hold the flow back. The check
        // uses ==, so NextFlow never runs when the target is 0 or the count has already passed it.
        // Example: with a target of 3, the third reply makes the count 3 and triggers NextFlow.
        currentBundleLogCount++;
        if (currentBundleLogCount == actionLogBundleRequestCounting) {
            PritevioPlatform.GetFlowController().NextFlow(FlowName.episode_play_history);
        }
    }

    /// <summary>
    ///  액션로그 시작
    /// </summary>
    public void ActionLogEpisodeStart(BaseApiRequest.delegateCallBackEvent ResultFunc = null)
    {
		// Without network access, or in offline mode, no start log is sent and chapterPlayTimeList
		// is left as it was.
		if(Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == false)
		{
			return;
		}

        if (SystemGlobal.offlineMode)
            return;

        chapterPlayTimeList.Clear();

        ApiRequestActionLog api;
        if (ResultFunc == null)
        {
            api = new ApiRequestActionLog(
                  EPISODE_START,
                  PritevioPlatform.GetAppManager().GetEpId(),
                  "0"
              );
        }
        else {
            // Same start log with "0" as the time value, plus the caller's callback.
            api = new ApiRequestActionLog(
                 EPISODE_START,
                 PritevioPlatform.GetAppManager().GetEpId(),
                 "0",
                 ResultFunc
             );
        }

        PritevioPlatform.PostRequest(api);
    }

    /// <summary>
    /// 액션로그 끝
    /// </summary>
    public void ActionLogEpisodeEnd(float playTime)
    {
         // The flag is set before the request is built, with no network or offline check, unlike
         // the start log. Play time is sent in its float ToString form.
         SystemGlobal.actionLogEpisodeClear = true;
        ApiRequestActionLog api = new ApiRequestActionLog(
            EPISODE_END,
            PritevioPlatform.GetAppManager().GetEpId(),
			playTime.ToString()
        );
        PritevioPlatform.PostRequest(api);
    }
}
