/*
 * Shows one statistics summary card for a given type key and sets its sample marker, new badge and
 * date label.
 */
using UnityEngine;

public class StatisticsCard : ReportViewSystem {
	
	public GameObject sampleObj;
	public GameObject newObj;
	public UILabel labelDate;
	
	private string statisticsType = string.Empty;
	
	public void ResetView(string statType)
	{
		statisticsType = statType;
		ResetView();
	}
	
	#region implemented abstract members of ReportViewSystem
	
	public override void ResetView ()
	{
		RefreshView();
	}
	
	public override void RefreshView ()
	{
		// Guests see the sample marker and the new badge, dated with the current platform time,
		// and the method returns before any values are saved.
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
		{
			sampleObj.SetActive(true);
			newObj.SetActive(true);
			
			string sysTimeString = 
				PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime().ToString();
			labelDate.text = 
				PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(sysTimeString);
			return;
		}else
		{
			sampleObj.SetActive(false);
		}
		
		
		if(PritevioPlatform.GetReportManager().IsNewStatisticsByType(statisticsType) == true)
		{
			newObj.SetActive(true);
		}else
		{
			newObj.SetActive(false);
		}
		
		// The date is the report manager's new-statistics date, formatted in English.
		string doneTimeString = PritevioPlatform.GetReportManager().GetNewStatisticsDate();
		labelDate.text = 
			PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(doneTimeString);
		
		// For a known type key, the report manager's matching SaveLast call runs on every
		// non-guest refresh; any other key saves nothing.
		switch(statisticsType)
		{
		case "m_stat_time_new":
			PritevioPlatform.GetReportManager().SaveLastAverageTime();
			break;
		case "m_stat_play_new":
			PritevioPlatform.GetReportManager().SaveLastAverageCount();
			break;
		case "m_stat_rank_new":
			PritevioPlatform.GetReportManager().SaveLastRankEpisode();
			break;
		}
	}

	#endregion
	
	void Start () {
	
	}
}
