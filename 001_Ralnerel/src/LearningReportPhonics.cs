/*
 * Phonics tab of a level report. SetViewData fills the header with the level name, the level
 * color, the completed count and a percentage. RefreshData then maps the level's phonics step list
 * onto a fixed array of LearningReportComponent rows: rows past the list are hidden, and the rest
 * are shown and refreshed. A delayed coroutine repositions the grid and resets the scroll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LearningReportPhonics : MonoBehaviour {


	public LearningReportComponent[] learningReportComponentBundle;

	public UIScrollView scroll;
	public UIGrid grid;
	
	public UISprite levelTextBg;
	public UISprite icon;
	
	public UILabel levelText;
	public UILabel totalVocaCountText;
	public UILabel currentCompleteVocaCountSmall;
	public UILabel currentCompleteVocaCountBig;

	void OnEnable()
	{
		StartCoroutine("RePositioncoroutine");
	}

	void Start()
	{
	}

	IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(0.01f);
		grid.Reposition();
		scroll.ResetPosition();
	}

	public void RefreshData(int level)
	{
		SetViewData(level);

		List<ReportStepData> reportsteps = PritevioPlatform.GetReportManager().GetReportStepDataListTargetLevelAndPhonics(level);

		// Hides surplus rows from the end: with 8 rows and 6 steps, i runs 0 and 1 and disables
		// rows 7 and 6.
		if(reportsteps.Count < learningReportComponentBundle.Length)
		{
			for(int i = 0; i < (learningReportComponentBundle.Length-reportsteps.Count);i++)
			{
				learningReportComponentBundle[learningReportComponentBundle.Length-1-i].gameObject.SetActive(false);
			}
		}

		// More steps than rows would index past the array and throw.
		for(int i = 0; i < reportsteps.Count;i++)
		{
			if(!learningReportComponentBundle[i].gameObject.activeSelf)
			{
				learningReportComponentBundle[i].gameObject.SetActive(true);
			}
			learningReportComponentBundle[i].RefreshData(reportsteps[i]);
		}
		
		// The coroutine only starts while the object is active; OnEnable starts it when the tab is
		// shown.
		if(gameObject.activeSelf)
		{
			StartCoroutine("RePositioncoroutine");
		}
	}

	private void SetViewData(int level) // 레벨 데이터 사용해서 표시할 문자열 내용 세팅
	{
		levelText.text = PritevioPlatform.GetLocalizeManager().ReturnId("level"+level.ToString());
		icon.color = OBBEVOColor.arrLevel[level];
		levelTextBg.color = OBBEVOColor.arrLevel[level];
		
		// The total is a fixed string, not derived from the step list.
		totalVocaCountText.text = "24";
		List<ReportStepData> reportsteps = PritevioPlatform.GetReportManager().GetReportStepDataListTargetLevelAndPhonics(level);


		int phonicsCompleteCount = 0;
		foreach(ReportStepData reportstep in reportsteps)
		{
			if(reportstep.episdoeCompleteBundle[2])
			{
				phonicsCompleteCount++;
			}
		}

		// Each completed step is worth 17 points, capped at 100: 5 steps give 85%, and 6 give 102,
		// clipped to 100%.
		int percentTemp = 17*phonicsCompleteCount;
		if(percentTemp >= 100)
		{
			percentTemp = 100;
		}

		currentCompleteVocaCountBig.text = percentTemp.ToString()+"%";
		currentCompleteVocaCountSmall.text = phonicsCompleteCount.ToString();
		currentCompleteVocaCountSmall.color = OBBEVOColor.arrLevel[level];
		currentCompleteVocaCountBig.color = OBBEVOColor.arrLevel[level];
	}
}
