/*
 * Requests play-history, period and rank reports for every profile with a non-empty id, then picks
 * the next flow.
 */
using UnityEngine;
using System;

/*
 * 리포트 데이터 Flow
 * */
public class ReportFlow : MonoBehaviour, IPlatformFlow
{
	private ReportController reportController;
	
	public ReportFlow()
	{
	}
	
	private void Awake()
	{
	}
	
	public void FlowStart()
	{
		ProfileData[] profiles = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();
		
		// 통계 종료 날짜. 오늘
		System.DateTime tempDate = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetShortDateTimeNow();
		// Dates are built without zero padding, e.g. month 3 and day 5 end in "-3-5"; the period
		// covers the 14 days before today.
		string endDate = tempDate.Year + "-" + tempDate.Month + "-" + tempDate.Day;
		
		tempDate = tempDate.AddDays(-14);
		string startPeriodDate = tempDate.Year + "-" + tempDate.Month + "-" + tempDate.Day; 
		
		// 통계 시작 날짜. 앱 시작일.
		string startRankDate = "2011-06-01";
		
		reportController = PritevioPlatform.GetReportManager().GetReportController();

		for (int i = 0; i < profiles.Length; i++)
		{
			if (profiles[i].pf_id != string.Empty)
			{
				reportController.EpisodePlayHistory(profiles[i].pf_id);
				reportController.ReportStatisticsPlayPeriod(profiles[i].pf_id, startPeriodDate, endDate, "Play_Period"); // 캐릭터 선택창
				reportController.ReportStatisticsRank(profiles[i].pf_id, startRankDate, endDate, "rank"); // 캐릭터 선택창
			}
		}


		if (SystemGlobal.firstMainLanding)
		{
			FlowEnd(FlowName.quest);
		}
		else
		{
			// GetInt returns 0 when the key is unset, which never equals a day of the month (1 to
			// 31), so a fresh install goes to quest. After that, quest runs when the stored day
			// differs from today's.
			if (PlayerPrefs.GetInt("FlowSessionCheck") != System.DateTime.Now.Day)
			{
				FlowEnd (FlowName.quest);
			}
			else
			{
				FlowEnd (FlowName.platformData_setting_end);
			}
		}
	}
	
	public void FlowEnd(FlowName nextFlowName)
	{
		// 다음 Flow 이동
		PritevioPlatform.GetFlowController().NextFlow (nextFlowName);
	}
	
	public void SetFlowControllerCurrentFlowName()
	{
		FlowController.currentFlowName = FlowName.report_data;
	}
}
