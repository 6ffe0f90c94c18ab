/*
 * Hub of the report section: a selection menu leads to three tabs, the report card, the learning
 * report and the statistics. Each tab handler hides the menu, shows its panel and tab bar, selects
 * the matching tab button, sets a daily quest flag in PlayerPrefs, refreshes the quest list and
 * broadcasts OnChangePointValue. UIRefresh runs on pop-back and on profile change while enabled;
 * it hides every panel and rebuilds the selection menu. Start registers the page and sets the
 * sample tags by account type.
 */
using UnityEngine;

public class ReportUIcontroller : ReportPageComponent {
	public MenuTabButtonComponent menuTabButtonComponent;
	public ReportLearningCardController reportLearningCardController;
	public ReportLearningReportController reportLearningReportController;
	public StatisticsController statisticsController;

	public GameObject selectReport;
	public GameObject tab;
	public GameObject card;
	public GameObject learningReport;
	public GameObject statistic;
	
	public SelectReportMenu selectReportMenu;

	public GameObject[] sampleTag;

	public override void PopPage() {
		base.PopPage ();
		if (gameObject.activeInHierarchy) {
			UIRefresh ();
		}
	}
	
	void Start() {
		PushThisPage ();

		SetSampleTag ();
	}
	
	public override void ClosePage() {
		base.ClosePage();
		gameObject.SetActive(false);
	}

	//프로필 변동시에 UIcontroller 에서의 UI 값들 재 갱신.
	void OnEnable() {
		// The listener is added on enable and removed on disable, so a profile change redraws the
		// UI only while this page is enabled. Keep the two calls paired.
		Messenger.AddListener ("OnProfileSelectedChange", UIRefresh);
	}

	void OnDisable() {
		TextureConverter.UnloadUnusedAssets ();
		Messenger.RemoveListener ("OnProfileSelectedChange", UIRefresh);
	}

	public void UIRefresh() {
		tab.SetActive (false);

		card.SetActive (false);
		statistic.SetActive (false);
		learningReport.SetActive (false);

		selectReportMenu.Refresh ();
	}

	//탭 버튼의 변경.
	public void OnClickCard() {
		selectReport.SetActive (false);
		card.SetActive (true);
		tab.SetActive (true);

		NoReportClearDataPopup ();
		//학생 정보.
		menuTabButtonComponent.OnClickTabButton0 ();
		reportLearningCardController.OnOpenCardMenu ();
		// 'Report_Save' plus the profile id holds 'date,seenFlag'. Setting index 1 to true stops
		// SelectReportMenu showing the card's new tag. With no entry the default 'Empty' skips the
		// write, and the daily card quest flag isn't set.
		string markStr = PlayerPrefs.GetString ("Report_Save"+PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");
		if (markStr != "Empty") {
			string[] mark = markStr.Split (',');
			mark [1] = "true";
			Debug.Log ("change save value : " + mark [0] + "," + mark [1]);
			PlayerPrefs.SetString ("Report_Save"+PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), mark [0] + "," + mark [1]);
			
			PlayerPrefs.SetInt("QuestDailyCheckLearningCard", 1);
		}


		PritevioPlatform.GetQuestsController().RefreshQuestList();
		Messenger.Broadcast("OnChangePointValue");
	}
	public void OnClickLearning() {
		selectReport.SetActive (false);
		learningReport.SetActive (true);
		tab.SetActive (true);

		//학습 레포트.
		menuTabButtonComponent.OnClickTabButton1 ();
		// 'Report_Learning_Save' plus the profile id holds 'count,date,seenFlag'. Index 2 is set
		// to true so the learning report's new tag stops showing. Unlike the card tab, the quest
		// flag below is set even with no entry.
		string markStr = PlayerPrefs.GetString ("Report_Learning_Save"+PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");
		if (markStr != "Empty") {
			string[] mark = markStr.Split (',');
			mark [2] = "true";
			Debug.Log ("change save value : " + mark [0] + "," + mark [1]+ "," + mark [2]);
			PlayerPrefs.SetString ("Report_Learning_Save"+PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), mark [0] + "," + mark [1]+ "," + mark [2]);
		}

		PlayerPrefs.SetInt("QuestDailyCheckReportCard", 1);
		PritevioPlatform.GetQuestsController().RefreshQuestList();
		Messenger.Broadcast("OnChangePointValue");	}
	public void OnClickStatics() {
		selectReport.SetActive (false);
		statistic.SetActive (true);
		tab.SetActive (true);

		//통계.
		menuTabButtonComponent.OnClickTabButton2 ();
		
		// Asks the report manager to save its last average count, average time and rank episode
		// values each time the statistics tab opens.
		PritevioPlatform.GetReportManager().SaveLastAverageCount ();
		PritevioPlatform.GetReportManager().SaveLastAverageTime ();
		PritevioPlatform.GetReportManager().SaveLastRankEpisode ();

		PlayerPrefs.SetInt("QuestDailyCheckStatistics", 1);
		PritevioPlatform.GetQuestsController().RefreshQuestList();
		Messenger.Broadcast("OnChangePointValue");	}

	private void NoReportClearDataPopup() {
		// Only the card tab calls this. It shows the localized 'Pop_noreport' alert when the
		// report manager reports that no report is cleared.
		if (PritevioPlatform.GetReportManager ().NoReportClear) {
			string noReportMessage = PritevioPlatform.GetLocalizeManager ().ReturnId("Pop_noreport");
			AlertPopupController.GetAlertPopup().Show(noReportMessage);
		}
	}

	private void SetSampleTag() {
		// Guests see every sample tag, and others see none. This runs once from Start.
		if (PritevioPlatform.GetAccountManager ().IsGuestIdMember ()) {	//true 는 게스트임.
			for (int i=0 ; i<sampleTag.Length ; i++) {
				sampleTag[i].SetActive(true);
			}
		} else {
			for (int i=0 ; i<sampleTag.Length ; i++) {
				sampleTag[i].SetActive(false);
			}
		}
	}
}
