/*
 * Level-selection view of the learning report. Refresh shows the completion percentage of levels 1
 * to 4 as labels and sprite fills. Each level button shows the tab and content, hands its level to
 * LearningReportMainContent, hides this view and sends a screen log. After a refresh, a delayed
 * coroutine centers the grid when it is narrower than the scroll panel and pins it left otherwise.
 */
using UnityEngine;
using System.Collections;

public class SelectLevelController : MonoBehaviour {
	public GameObject	tab;
	public GameObject	content;
	public LearningReportMainContent learningReportMainContent;

	public UIScrollView scrollView;
	public UIGrid grid;

	private float clearCount;
	private float epCount;
	private float percent;
	public UILabel[] lvPer;
	public UISprite[] persentImage;

	public void OnOpenSelectLevelPage() {
		gameObject.SetActive (true);
		Refresh ();
		tab.SetActive (false);
		content.SetActive (false);
	}

	public void Refresh() {
		// Levels 1 to 4 map to slots 0 to 3, so lvPer and persentImage need at least four entries.
		for (int i=1 ; i<5 ; i++) {
			float persentAmount = GetCompleteEpisodePersent (i);
			// A fraction such as 0.375 shows as '38%' under the N0 format and fills the sprite to
			// 0.375.
			lvPer [i - 1].text = (persentAmount * 100).ToString ("N0") + "%";
			persentImage [i - 1].fillAmount = persentAmount;
		}
		StartCoroutine("RePositioncoroutine");
	}

	private IEnumerator RePositioncoroutine() {
		yield return new WaitForSeconds(0.01f);
		// Content width is cell width times child count, e.g. 4 cells of 200 give 800. A panel
		// wider than that centers the content, and otherwise the content is pinned left.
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

	/// <summary>
	/// Counts each episode flag of each step at this level and returns completed over total, e.g. 3
	/// steps of 4 episodes with 6 complete give 0.5. The counters are fields but are reset on each
	/// call.
	/// </summary>
	private float GetCompleteEpisodePersent(int level) {
		clearCount = 0;
		epCount = 0;
		percent = 0;
		//페이지에서 모두 클리어 할 경우 + 완료 단계%수 반환.
		System.Collections.Generic.List<ReportStepData> reportStepDataListTargetLevel = PritevioPlatform.GetReportManager ().GetReportStepDataListTargetLevel (level);

		foreach (ReportStepData report in reportStepDataListTargetLevel) {
			for(int i = 0 ; i < report.episdoeCompleteBundle.Length ; i++) {
				epCount++;
				if(report.episdoeCompleteBundle[i]){
					clearCount++;
				}
			}
		}

		return clearCount / epCount;
	}

	//선택되는 레벨버튼 1~4.
	public void OnOpenLevel1() {
		//탭 보이기.
		tab.SetActive (true);
		content.SetActive (true);
		// The level goes to the main content before this view hides itself. Level 1 sends
		// 'parent_reportlist', while levels 2 to 4 send 'parent_reportlist_detail'.
		learningReportMainContent.SetupData (1);

		//페이지를 넘겨버리는 처리.
		gameObject.SetActive (false);
		//report 페이지의 GA 보내는 부분.
		GASendLog.SendScreen("parent_reportlist", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
	}
	public void OnOpenLevel2() {
		//탭 보이기.
		tab.SetActive (true);
		content.SetActive (true);
		learningReportMainContent.SetupData (2);
		
		//페이지를 넘겨버리는 처리.
		gameObject.SetActive (false);
		//report 페이지의 GA 보내는 부분.
		GASendLog.SendScreen("parent_reportlist_detail", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);

	}
	public void OnOpenLevel3() {
		//탭 보이기.
		tab.SetActive (true);
		content.SetActive (true);
		learningReportMainContent.SetupData (3);
		
		//페이지를 넘겨버리는 처리.
		gameObject.SetActive (false);
		//report 페이지의 GA 보내는 부분.
		GASendLog.SendScreen("parent_reportlist_detail", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);

	}
	public void OnOpenLevel4() {
		//탭 보이기.
		tab.SetActive (true);
		content.SetActive (true);
		learningReportMainContent.SetupData (4);
		
		//페이지를 넘겨버리는 처리.
		gameObject.SetActive (false);
		//report 페이지의 GA 보내는 부분.
		GASendLog.SendScreen("parent_reportlist_detail", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);

	}
}
