/*
 * Page wrapper for the learning report. On enable, and on a pop back to it, it reopens the
 * level-selection view and sends the 'parent_reportlist' screen log. On enable it also calls
 * PushThisPage, and closing the page deactivates its object.
 */
using UnityEngine;

public class ReportLearningReportController : ReportPageComponent {
	public SelectLevelController selectLevelController;

	public GameObject[] bundle;

	public override void ClosePage() {
		base.ClosePage();
		gameObject.SetActive(false);
	}

	public override void PopPage() {
		base.PopPage();

		//report 페이지의 GA 보내는 부분.
		GASendLog.SendScreen("parent_reportlist", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
		selectLevelController.OnOpenSelectLevelPage();
	}

	void OnEnable() {
		selectLevelController.OnOpenSelectLevelPage();
		//report 페이지의 GA 보내는 부분.
		GASendLog.SendScreen("parent_reportlist", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);

		PushThisPage ();
	}
}
