/*
 * Report page whose SetupData registers it with PushThisPage, selects the first tab and then hands
 * the same level to each of the six report sections in turn. ClosePage runs the base close and
 * then hides the whole object.
 */
using UnityEngine;

public class LearningReportMainContent : ReportPageComponent {

	public LearningReportCurriculum learningReportCurriculum;
	public LearningReportProgress learningReportProgress;
	public LearningReportVoca learningReportVoca;
	public LearningReportSentence learningReportSentence;
	public LearningReportPhonics learningReportPhonics;
	public LearningReportSong learningReportSong;
	public MenuTabButtonComponent menuTabButtonComponent;

	public override void ClosePage ()
	{
		base.ClosePage ();

		gameObject.SetActive(false);
	}

	public override void PopPage ()
	{
		base.PopPage ();
	}

	public void SetupData(int level)
	{
		PushThisPage();
		
		menuTabButtonComponent.OnClickTabButton0();
		
		learningReportCurriculum.Refresh(level);
		learningReportProgress.RefreshData(level);
		learningReportVoca.RefreshData(level);
		learningReportSentence.RefreshData(level);
		learningReportPhonics.RefreshData(level);
		learningReportSong.RefreshData(level);
	}
}
