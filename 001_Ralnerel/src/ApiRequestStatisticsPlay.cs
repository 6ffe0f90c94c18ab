/*
 * Requests a profile's play statistics for a date range, caching the last successful reply and
 * replaying it offline. It copies the overall time and count averages for the profile and for all
 * members. It then builds a per-day series counting back from today, filling each day from the
 * matching myPlayRecord entry, or 0 when none matches. The caller's parameters array is echoed
 * back in the result to tag the profile and the statistics type.
 */
using UnityEngine;
using System;
using System.Text;
using SimpleJSON;

public class ApiRequestStatisticsPlay : BaseApiRequest {

	string [] parameters;
	string profileId;
	string startDate;
	string endDate;

	#region overridden Method
	public ApiRequestStatisticsPlay (string [] parameters, string profileId, string startDate, string endDate, delegateCallBackEvent callBack)
	{
		SetUrl (ConstAPIUrl.OBBEVO.csReportStatisticsPlay);
		this.profileId = profileId;
		this.startDate = startDate;
		this.endDate = endDate;
		this.parameters = parameters;
		OnCallBackEvent += callBack;
		
		AddParameter ();
	}
	
	public override void AddParameter ()
	{
		base.AddParameter ();
		
		AddFieldData ("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
		AddFieldData ("access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
		AddFieldData ("pf_id", profileId);
		AddFieldData ("start_date", startDate);
		AddFieldData ("end_date", endDate);
		
	}
	
	public override void Parsing ()
	{

		StatisticsRangeResultData resultData = new StatisticsRangeResultData ();
		
		this.resultData = resultData;
		
		base.Parsing ();
		
		if (resultData.res == "serverRequestFail") {
			
			if(EncryptedPlayerPrefs.HasKey ( "LastStatisticsRangeInfo" ))
			{
				nodeJ = JSONNode.Parse(EncryptedPlayerPrefs.GetString ("LastStatisticsRangeInfo"));
                PritevioPlatform.ApiRequestController.InstantiateOfflineController();
			}
			else
			{
				Debug.Log ("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
				return;
			}

		}else{
			
			if (nodeJ["res"].Value == "0") {
				EncryptedPlayerPrefs.SetString("LastStatisticsRangeInfo", nodeJ.ToString());
			}

		}
		
		PDebug.TalrerenLog (nodeJ.ToString ());
		
		string resString = nodeJ["res"].Value;
		
		resultData.res = resString;
		
		if (resultData.res != "0") {
			return;
		}
		
		// With fewer than two parameters, both tags stay unset.
		if (parameters.Length >=2) {
			resultData.profileID = parameters [0];
			resultData.resultStatisticsType = parameters [1];
		}

		if (nodeJ.Count > 0)
		{
			resString = nodeJ["myTotal_episodeRunningTimeAvg"].Value;
			resultData.playTimeAverageData.myAverageWithinDays = resString;
			
			resString = nodeJ["total_episodeRunningTimeAvg"].Value;
			resultData.playTimeAverageData.memberAverageWithinDays = resString;
			
			resString = nodeJ["myTotal_episodePlayCount"].Value;
			resultData.playCountAverageData.myAverageWithinDays = resString;
			
			resString = nodeJ["total_episodePlayCount"].Value;
			resultData.playCountAverageData.memberAverageWithinDays = resString;
			
			DateTime todayDate = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetShortDateTimeNow();
			
			// Index 0 is today and index i is i days earlier; with seven slots they run from today
			// back six days.
			for (int i = 0; i < resultData.playTimeAverageData.dayAveryArray.Length ; i++)
			{
				DayAverageData newTimeAverageData = new DayAverageData();
				DayAverageData newCountAverageData = new DayAverageData();
				
				// Days with no record keep 0.
				newTimeAverageData.myAverege = "0";
				newCountAverageData.myAverege = "0";
				
				newTimeAverageData.recordDate = todayDate.AddDays(-i).ToShortDateString();
				newCountAverageData.recordDate =todayDate.AddDays(-i).ToShortDateString();
				
				for (int j = 0 ; j < nodeJ["myPlayRecord"].Count ; j++)
				{
					DateTime date;
					// A failed parse leaves DateTime.MinValue, which matches no recent day. Both
					// sides are compared as short date strings in the same culture.
					DateTime.TryParse(nodeJ["myPlayRecord"][j]["date"].Value, out date);
					
					if (newCountAverageData.recordDate.Equals(date.ToShortDateString()))
					{
						newTimeAverageData.myAverege = nodeJ["myPlayRecord"][j]["running_time_avg"].Value;
						newCountAverageData.myAverege = nodeJ["myPlayRecord"][j]["play_count"].Value;
						// The first record for a day wins.
						break;
					}
				}

				resultData.playTimeAverageData.dayAveryArray[i] = newTimeAverageData;
				resultData.playCountAverageData.dayAveryArray[i] = newCountAverageData;
			}
		}else{
			return;
		}
	}
	#endregion
}
