/*
 * Menu of the three report types with summary text and 'new' tags. PopPage and Refresh both update
 * the report manager's data, activate the menu and rebuild the card, learning report and
 * statistics buttons in that order. A coroutine then waits 0.01 seconds and centers the grid when
 * it fits inside the panel. The card and learning-report tags read per-profile PlayerPrefs entries
 * that ReportUIcontroller marks as seen, and the statistics tag asks the report manager.
 */
using UnityEngine;
using System.Collections;

public class SelectReportMenu : ReportPageComponent {
	public UILabel reportCardCountText;
	public UILabel learningReportPercentText;
	public UILabel statisticsTotalPlayCountText;
	public UILabel reportCardDateText;
	public UILabel learningReportDateText;
	public UILabel statisticsDateText;
	
	public GameObject reportCardNewTag;
	public GameObject learningReportNewTag;
	public GameObject statisticsNewTag;

	public UISprite progressLearningReport;

	public UIScrollView scrollView;
	public UIGrid grid;
	
	public override void PopPage() {
		// Runs before the three checks, which read the report manager's data.
		PritevioPlatform.GetReportManager ().ReportDataUpdate ();
		gameObject.SetActive (true);
		CheckReportCard ();
		CheckLearningReport ();
		CheckStatisticsReport ();
		base.PopPage ();

		StartCoroutine(RepositionCoroutine());
	}

	private IEnumerator RepositionCoroutine() {
		yield return new WaitForSeconds(0.01f);
		float itemsWidth = grid.cellWidth * grid.GetChildList().Count;
		
		if(scrollView.GetComponent<UIPanel>().width > itemsWidth)
		{
			scrollView.contentPivot = UIWidget.Pivot.Center;
		}
		else
		{
			// ... otherwise it is left.
			scrollView.contentPivot = UIWidget.Pivot.Left;
		}
		grid.Reposition();
		scrollView.ResetPosition();
	}
	
	
	public override void ClosePage() {
		base.ClosePage();
	}

	

	public void Refresh () {
		PritevioPlatform.GetReportManager ().ReportDataUpdate ();
		gameObject.SetActive (true);
		CheckReportCard ();
		CheckLearningReport ();
		CheckStatisticsReport ();
		
		// SetActive(true) still leaves the menu out of the hierarchy when a parent is inactive. A
		// coroutine can't start then, so the method returns.
		if (!gameObject.activeInHierarchy)
			return;
		
		StartCoroutine(RepositionCoroutine());
	}

	private void CheckReportCard() {
		System.Collections.Generic.List<EpisodeClearData> episodeClearData = PritevioPlatform.GetReportManager ().GetEpisodeClearDataBundle ();
		//card 버튼 갱신.
		string contentCount = PritevioPlatform.GetLocalizeManager().ReturnId("Select_card_v");
		reportCardCountText.text = contentCount;
		// The [p0] in the 'Select_card_v' template takes the number of episode clear records.
		reportCardCountText.text = reportCardCountText.text.Replace("[p0]", episodeClearData.Count.ToString());

		// The entry is 'date,seenFlag'. With no entry the default 'Empty' blanks the date and
		// hides the tag.
		string markStr = PlayerPrefs.GetString ("Report_Save"+PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");
		if (markStr == "Empty") {
			reportCardDateText.text = string.Empty;
			reportCardNewTag.SetActive (false);
		} else {
			string[] mark = markStr.Split(',');
			reportCardDateText.text = PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(mark[0]);
			
			System.DateTime now = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
			// DateTime.Parse reads the saved date, so it must be in a format the current culture
			// accepts.
			System.DateTime saveTime = System.DateTime.Parse (mark [0]);
			
			//단순 빼기 연산.
			System.TimeSpan spendTime = now.Subtract(saveTime);
			//안에 넣으면 일수.
			int days = spendTime.Days;
			
			if (mark [1] == "true") {
				reportCardNewTag.SetActive (false);
			}
			
			// The tag shows only while the save is at most 7 whole days old and still 'false'. For
			// example, 3 days and 'false' show it, and 9 days hide it. TimeSpan.Days truncates, so
			// 7 days 20 hours counts as 7.
			if (days <= 7) {
				if (mark [1] == "false") {
					reportCardNewTag.SetActive (true);
				} else {
					reportCardNewTag.SetActive (false);
				}
			} else {
				reportCardNewTag.SetActive (false);
			}
		}
	}
	
	private void CheckLearningReport() {
		string markStr = PlayerPrefs.GetString ("Report_Learning_Save"+PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");
		if (markStr == "Empty") {
			learningReportPercentText.text = "0";
			learningReportDateText.text = string.Empty;
			learningReportNewTag.SetActive (false);
		} else {
			// The entry is 'count,date,seenFlag'. mark[0] divided by totalEpisodeCount drives the
			// fill and the percent text, mark[1] is the date and mark[2] is the seen flag.
			string[] mark = markStr.Split(',');
			//LearningReport Progress bar.
			float percent = int.Parse(mark[0]) / PritevioPlatform.GetReportManager().totalEpisodeCount;
			progressLearningReport.fillAmount = percent;
			learningReportPercentText.text = (percent * 100).ToString ("N0") + "%";
			
			learningReportDateText.text = PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(mark[1]);
			System.DateTime now = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
			System.DateTime saveTime = System.DateTime.Parse (mark [1]);
			
			//단순 빼기 연산.
			System.TimeSpan spendTime = now.Subtract(saveTime);
			//안에 넣으면 일수.
			int days = spendTime.Days;
			
			// Same 7-day rule as the card tag, checked against mark[2].
			if (days <= 7) {
				if (mark [2] == "false") {
					learningReportNewTag.SetActive (true);
				} else {
					learningReportNewTag.SetActive (false);
				}
			} else {
				learningReportNewTag.SetActive (false);
			}
		}
	}

	private void CheckStatisticsReport() {
		//갱신.
		if (PritevioPlatform.GetReportManager ().GetNewStatisticsDate ().Equals ("0")) {
			statisticsDateText.text = string.Empty;
		} else {
			statisticsDateText.text = PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(PritevioPlatform.GetReportManager().GetNewStatisticsDate());
		}

		string origin = PritevioPlatform.GetLocalizeManager ().ReturnId ("Stat_time");
		statisticsTotalPlayCountText.text = origin;
		
		string average = string.Empty;
		// With no cleared report the average shows '0' without asking the report manager for the
		// average.
		if (PritevioPlatform.GetReportManager ().NoReportClear) {	//x존재.
			average = "0";
		} else {
			average = PritevioPlatform.GetReportManager ().GetMyAverageWithinDays ();
		}
		
		statisticsTotalPlayCountText.text = statisticsTotalPlayCountText.text.Replace ("[p0]", average);

		// The statistics tag follows the report manager's flag directly, with no PlayerPrefs
		// entry.
		statisticsNewTag.SetActive (PritevioPlatform.GetReportManager().IsNewStatistics ());
	}
	
}
