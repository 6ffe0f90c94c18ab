/*
 * Progress tab of a level report. For each step of the level it refreshes one box bundle, then
 * scans every episode completion flag. It counts fully completed steps, completed episodes and
 * completed episodes per category. The counts become capped percentages and localized sentences
 * colored by level. A delayed coroutine lays out the grid after a refresh or on enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LearningReportProgress : MonoBehaviour {

	public LearningReportProgressBoxBundleComponent[] learningReportProgressBoxBundleComponentCompleteBundle;

	public UIScrollView scroll;
	public UIGrid gird;

	public UISprite levelTextBg;
	public UISprite iconV;
	public UISprite iconSen;
	public UISprite iconSong;
	public UISprite iconP;

	public UILabel levelText;
	public UILabel currentCompleteSubject;
	public UILabel currentCompleteEpisode;
	public UILabel currentCompleteSubjectBig;
	public UILabel currentCompleteEpisodeBig;

	public UILabel completeVocaPer;
	public UILabel completeSenPer;
	public UILabel completeSongPer;
	public UILabel completePhonicsPer;

	public UILabel totalStepCountText;
	public UILabel totalEpisodeCountText;

	void OnEnable()
	{
		StartCoroutine("RePositioncoroutine");
	}
	
	IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(0.01f);
		gird.Reposition();
		scroll.ResetPosition();
	}

	public void RefreshData(int level)
	{
		levelText.text = PritevioPlatform.GetLocalizeManager().ReturnId("level"+level.ToString());
		levelTextBg.color = OBBEVOColor.arrLevel[level];
		
		List<ReportStepData> reportsteps = PritevioPlatform.GetReportManager().GetReportStepDataListTargetLevel(level);

		int levelStepCount = 0;

		int levelEpCount = 0;

		int levelCompleteEpCountVoca = 0;
		int levelCompleteEpCountSen = 0;
		int levelCompleteEpCountSong = 0;
		int levelCompleteEpCountPhonics = 0;

		int totalEpCount = 0;
		// Each step needs its own bundle; more steps than bundles throws.
		for(int i =0; i < reportsteps.Count;i++)
		{
			learningReportProgressBoxBundleComponentCompleteBundle[i].Refresh(reportsteps[i]);
		}

		totalStepCountText.text = reportsteps.Count.ToString();
		foreach(ReportStepData reportstep in reportsteps)
		{
			// Stays true only if every flag of the step is true, so a step counts as done only
			// when all its episodes are.
			bool completeCountTemp = true;
			for(int i = 0; i < reportstep.episdoeCompleteBundle.Length; i++)
			{
				// Every flag adds to the total, done or not. Steps with flags [T,T,F,T] and
				// [T,T,T,T] give totalEpCount 8, levelEpCount 7 and levelStepCount 1; flags past
				// index 3 count only in the totals.
				totalEpCount++;

				if(reportstep.episdoeCompleteBundle[i] == true)
				{
					levelEpCount++;
					if(i == 0)
					{
						levelCompleteEpCountVoca++;
					}
					if(i == 1)
					{
						levelCompleteEpCountSen++;
					}
					if(i == 2)
					{
						levelCompleteEpCountSong++;
					}
					if(i == 3)
					{
						levelCompleteEpCountPhonics++;
					}
				}
				else
				{
					completeCountTemp = false;
				}
			}
			if(completeCountTemp)
			{
				levelStepCount++;
			}
		}

		// 17 points per completed episode in a category, capped at 100, so 6 or more show 100%.
		int percentTemp = 17*levelCompleteEpCountVoca;
		if(percentTemp >= 100)
		{
			percentTemp = 100;
		}
		completeVocaPer.text = percentTemp.ToString()+"%";
		percentTemp = 17*levelCompleteEpCountSen; 
		if(percentTemp >= 100)
		{
			percentTemp = 100;
		}
		completeSenPer.text = percentTemp.ToString()+"%";
		percentTemp = 17*levelCompleteEpCountSong; 
		if(percentTemp >= 100)
		{
			percentTemp = 100;
		}
		completeSongPer.text = percentTemp.ToString()+"%";
		percentTemp = 17*levelCompleteEpCountPhonics; 
		if(percentTemp >= 100)
		{
			percentTemp = 100;
		}
		completePhonicsPer.text = percentTemp.ToString()+"%";

		string stepCountText = levelStepCount.ToString();
		currentCompleteSubject.text = stepCountText;
		string scoreOutput = PritevioPlatform.GetLocalizeManager().ReturnId("Step_number");
		currentCompleteSubjectBig.text = scoreOutput;
		// The localized text carries a "[p0]" placeholder that is replaced by the count; text
		// without it is shown unchanged.
		currentCompleteSubjectBig.text = currentCompleteSubjectBig.text.Replace("[p0]",(stepCountText));

		string levelEpCountText = levelEpCount.ToString();
		totalEpisodeCountText.text = totalEpCount.ToString();
		currentCompleteEpisode.text = levelEpCountText;
		string scoreOutputEp = PritevioPlatform.GetLocalizeManager().ReturnId("ep_number");
		currentCompleteEpisodeBig.text = scoreOutputEp;
		currentCompleteEpisodeBig.text = currentCompleteEpisodeBig.text.Replace("[p0]",(levelEpCountText));

		currentCompleteSubject.color = OBBEVOColor.arrLevel[level];
		currentCompleteSubjectBig.color = OBBEVOColor.arrLevel[level];
		currentCompleteEpisode.color = OBBEVOColor.arrLevel[level];
		currentCompleteEpisodeBig.color = OBBEVOColor.arrLevel[level];

		iconV.color = OBBEVOColor.arrLevel[level];
		iconSen.color= OBBEVOColor.arrLevel[level];
		iconSong.color= OBBEVOColor.arrLevel[level];
		iconP.color= OBBEVOColor.arrLevel[level];

		// Only starts while the object is active; OnEnable covers the inactive case.
		if(gameObject.activeSelf)
		{
			StartCoroutine("RePositioncoroutine");
		}
	}
}
