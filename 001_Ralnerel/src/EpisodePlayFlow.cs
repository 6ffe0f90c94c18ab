/*
 * Fetches episode play history from the server and then picks the next flow. On the first landing
 * it requests history for every profile and goes to point. On later landings it refreshes only the
 * selected profile and goes to permission or report_data, depending on whether the stored day
 * matches today. Requests are not awaited: FlowEnd runs right after they are posted, and
 * PlayHistoryResultFunc stores each answer when it arrives.
 */
using Ralnerel;
using Ralnerel.Util;
using UnityEngine;
using System;

public class EpisodePlayFlow : IPlatformFlow
{
	#region IPlatformFlow implementation
	public void FlowStart ()
	{
		if (SystemGlobal.firstMainLanding)
		{
			// Stores only the day of the month, which later landings compare against today.
			PlayerPrefs.SetInt("FlowSessionCheck", DateTime.Now.Day);

			ProfileData[] profileDataBundle = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();

			for(int i = 0; i < profileDataBundle.Length; i++)
			{
				// Profiles with an empty id are skipped.
				if(profileDataBundle[i].pf_id != string.Empty)
				{
					EpisodePlayHistory(profileDataBundle[i].pf_id);
				}
			}
			FlowEnd(FlowName.point);
		}
		else
		{
			string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();
			EpisodePlayHistory(profileId);
			// A missing key reads as 0, which never matches a day from 1 to 31, so permission
			// runs. Only the day number is compared, so a value stored on the 5th still matches on
			// the 5th of the next month.
			if( PlayerPrefs.GetInt("FlowSessionCheck") != DateTime.Now.Day )
				FlowEnd(FlowName.permission);

			else
				FlowEnd(FlowName.report_data);
		}
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.episode_play_history;
	}
	#endregion

	public void EpisodePlayHistory(string profileId)
	{
		// 서버에서 플레이 기록을 가져온다.

		ApiRequestPlayHistory apiRequestPlayHistory = new ApiRequestPlayHistory(profileId, PlayHistoryResultFunc);
		PritevioPlatform.PostRequest(apiRequestPlayHistory);
	}

	void PlayHistoryResultFunc(ApiResultData aRd)
	{
		EpisodePlayHistoryResultData resultData = aRd as EpisodePlayHistoryResultData;
		if(resultData == null)
		{
			Debug.Log("PlayHistoryResultFunc resultData : null");
			return;
		}
		if(resultData.Success() == true) //성공이면..
		{
			// Each answer carries its own profile id, so answers for several profiles can arrive
			// in any order.
			PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().SetPlayHistoryDataArray(resultData.profileId, resultData.playHistoryDataArray);
		}
	}
}
