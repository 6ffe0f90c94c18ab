/*
 * Builds the song page of the learning report for one level. A fixed pool of
 * LearningReportComponent rows shows one row per report step, and surplus rows are hidden. A label
 * shows the song whose episodes have the highest play count in the profile's play history. After
 * enable and after each refresh, a coroutine waits 0.01 seconds, then repositions the grid and
 * resets the scroll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LearningReportSong : MonoBehaviour
{
	public LearningReportComponent[] learningReportComponentBundle;

	public UIScrollView scroll;
	public UIGrid grid;
	public UISprite levelTextBg;
	public UISprite icon;
	public UILabel levelText;
	public UILabel bestPlaySong;
	public string bestSong;
	
	void OnEnable()
	{
		StartCoroutine("RePositioncoroutine");
	}
	
	void Start()
	{
	}
	
	private IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(0.01f);
		grid.Reposition();
		scroll.ResetPosition();
	}

	public void RefreshData(int level) {
		SetViewData (level);

		List<ReportStepData> thisReportBundle = PritevioPlatform.GetReportManager().GetReportStepDataListTargetLevelAndSong(level);
		// Hides the tail of the pool: with 5 rows and 3 steps, rows 4 and 3 are turned off,
		// leaving rows 0 to 2 for the loop below.
		if (thisReportBundle.Count < learningReportComponentBundle.Length) {
			for(int i = 0 ; i < (learningReportComponentBundle.Length - thisReportBundle.Count) ; i++){
				learningReportComponentBundle[learningReportComponentBundle.Length-1-i].gameObject.SetActive(false);
			}
		}
		// A row is reactivated here because an earlier refresh with fewer steps may have hidden
		// it.
		for(int i = 0 ; i < thisReportBundle.Count ; i++){
			if(!learningReportComponentBundle[i].gameObject.activeSelf) {
				learningReportComponentBundle[i].gameObject.SetActive(true);
			}
			learningReportComponentBundle[i].RefreshData(thisReportBundle[i]);
		}

		
		PlayHistoryManager phManager = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager();

		// play_count is a string, and a value that fails to parse counts as 0 through TryParse.
		// Only a strictly larger count takes the lead, so on a tie the first song found wins. If
		// no count is above 0, bestSong stays empty.
		int maxStampCount = 0;
		bestSong = string.Empty;
		foreach( ReportStepData data in thisReportBundle ){

			for (int i=0 ; i<data.episdoeIdBundle.Length ; i++) {
				PlayHistoryData thisStepData =  phManager.GetTargetEpIdPlayHistoryData(data.episdoeIdBundle[i]);
				
				int stampCountInt;
				
				int.TryParse(thisStepData.play_count, out stampCountInt);
				
				if(maxStampCount < stampCountInt) {
					maxStampCount = stampCountInt;
					bestSong = data.rpt_song;
				}
			}
		}

		bestPlaySong.text = bestSong;

		// An empty result falls back to a fixed placeholder title.
		if (string.IsNullOrEmpty(bestPlaySong.text)) {
			bestPlaySong.text = "One! Two! Three!";
		}

		if (gameObject.activeSelf) {
			StartCoroutine("RePositioncoroutine");
		}
	}
	
	void SetViewData(int level) {
		
		levelText.text = PritevioPlatform.GetLocalizeManager().ReturnId("level" + level.ToString());
		icon.color = OBBEVOColor.arrLevel [level];
		levelTextBg.color = OBBEVOColor.arrLevel [level];
		
	}
	
}
