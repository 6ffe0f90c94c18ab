/*
 * Opens the detail page for a clicked card and remembers its data. OnOpenDetailPage stores the
 * data, hides the list, refreshes and lays out the detail page, logs the screen and pushes itself.
 * PopPage uses the stored data to rebuild the same view when this page comes back.
 */
using UnityEngine;

public class ReportLearningCardDetailPageController : ReportPageComponent {

	public ReportCardDetailPage reportCardDetailPage;
	
	public GameObject menuScrollPage;
	public GameObject detailPage;

	private EpisodeClearData tempSaveReportData;

	public override void PopPage ()
	{
		// Before any card has been opened nothing is stored, so only the base pop runs.
		if(tempSaveReportData != null)
		{
			menuScrollPage.SetActive(false);
			detailPage.SetActive(true);

			reportCardDetailPage.Refresh(tempSaveReportData);
			reportCardDetailPage.Reposition();
			
			GASendLog.SendScreen("parent_eplist_detail", tempSaveReportData.episodeId,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
		}
		
		base.PopPage ();
	}
	
	public override void ClosePage ()
	{
		base.ClosePage ();
		
		detailPage.SetActive(false);
	}
	/////////////////
	///기능
	/////////////////
	public void OnOpenDetailPage(EpisodeClearData reportData)
	{
		tempSaveReportData = reportData;
		
		menuScrollPage.SetActive(false);
		detailPage.SetActive(true);

		reportCardDetailPage.Refresh(reportData);
		reportCardDetailPage.Reposition();
		GASendLog.SendScreen("parent_eplist_detail", tempSaveReportData.episodeId,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
		PushThisPage();
	}
}
