/*
 * Detail page for one finished episode. Refresh looks up the episode and step data as a card does,
 * then sets the titles, the colors, the days-ago label and the thumbnail. It splits the episode's
 * report words and sentences on commas and fills two fixed sets of box objects. Reposition starts
 * a delayed coroutine that lays out the grids, the table that holds them and the outer table.
 * OnDisable destroys the thumbnail and unloads unused assets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ReportCardDetailPage : MonoBehaviour {

	/// <summary>
	/// Each box needs a UILabel among its children and a UISprite on itself, which SetWordCard and
	/// SetSentenceCard use.
	/// </summary>
	public GameObject[] WordBoxBundle;
	public GameObject[] sentenceBoxBundle;
	public UIScrollView detailScrollview;

	public UILabel stepTitle;
	public UILabel titleNumber;
	public UILabel episodeType;
	public UILabel episodeTypeContent;
	public UILabel episodeTitle;
	public UILabel endDate;
	public UILabel lastStudyDay;
	public UILabel lastStudyDayToday;
	public UISprite episodeTypeSprite;
	public UITexture texture;
	public GameObject sampleTag;

	public UITable svIntable;
	public UITable tableWordNSentences;

	public UIGrid gridWord;
	public UIGrid gridSentences;

	public UISprite spriteBG;

	// 클리어데이터 넣어주면 서술
	private string lastStudyDayValue;
	private string targetWordSet;
	private string[] targetWordSetArr;
	private string targetSentenceSet;
	private string[] targetSentenceSetArr;
	/// <summary>
	/// Set in Refresh before the card setters run, since they color each box with it.
	/// </summary>
	private int levelNum;

	/////////////
	//LIFE CYCLE
	/////////////
	void OnDisable() {
		if(texture.mainTexture == null)
		{
			return;
		}

		UnityEngine.Object.DestroyImmediate(texture.mainTexture);
		Resources.UnloadUnusedAssets();
	}

	public void Refresh(EpisodeClearData data)
	{
		// The sample tag follows the account's guest state, not the clear data.
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
		{
			sampleTag.SetActive(true);
		}
		else
		{
			sampleTag.SetActive(false);
		}

		TableDataManager tableData = PritevioPlatform.GetTableData();
		EpisodeData epDatatemp = tableData.GetEpisodeDataController().GetEpisodeData(data.episodeId);
		string stepId = tableData.GetSequenceDataController().GetStepIdAtEpisodeId(data.episodeId);
		StepCellData stepData = tableData.GetContentsDataController().GetStepCellData(stepId);

		stepTitle.text = stepData.step_title;
		stepTitle.color = OBBEVOColor.arrLevel[int.Parse(stepData.step_Level)];

		titleNumber.text = stepData.step_Num;
		titleNumber.color = OBBEVOColor.arrLevel[int.Parse(stepData.step_Level)];
		episodeType.text = epDatatemp.ep_type;
		episodeTypeContent.text = epDatatemp.rpt_content;

		episodeTypeSprite.spriteName = "icon_0"+(epDatatemp.ep_type_value+1).ToString();
		episodeTypeSprite.color = OBBEVOColor.arrLevel[int.Parse(stepData.step_Level)];
		
		episodeTitle.text = epDatatemp.ep_title;
		endDate.text = PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(data.endDateTime);

		// Must be assigned before SetWordCard and SetSentenceCard below read it.
		levelNum = int.Parse(stepData.step_Level);
		
		DateTime currentDateTime = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
		DateTime episodeEndDateTime = DateTime.Parse(DateTime.Parse(data.endDateTime).ToShortDateString());
		TimeSpan diffenceTimeInfo = currentDateTime.Subtract(episodeEndDateTime);
		
		// 0 days shows the localized today label. 1 to 15 days shows only the number and a
		// trailing space in the other label. Beyond 15 days, both labels are hidden.
		if(diffenceTimeInfo.Days <= 15)
		{
			if(diffenceTimeInfo.Days == 0)
			{
				lastStudyDayValue = PritevioPlatform.GetLocalizeManager().ReturnId("today"); //오늘
				lastStudyDayToday.gameObject.SetActive(true);
				lastStudyDay.gameObject.SetActive(false);
				lastStudyDayToday.text = lastStudyDayValue;
			}
			else
			{
				string dayValue = diffenceTimeInfo.Days.ToString();
				
				lastStudyDayValue = dayValue+" "; 
				lastStudyDayToday.gameObject.SetActive(false);
				lastStudyDay.gameObject.SetActive(true);
				lastStudyDay.text = lastStudyDayValue;
			}
		}
		else
		{
			Debug.Log("15 day over");
			lastStudyDayToday.gameObject.SetActive(false);
			lastStudyDay.gameObject.SetActive(false);
		}
		
		
		// THUMB NAIL Image set by samsung memory leak issue 
		texture.mainTexture = TextureConverter.ThumbNailImageSet(texture,data.episodeId);
		
		// INIT
		targetWordSet = null;
		// The arrays are only assigned when text exists, so resetting them makes an episode
		// without words or sentences hide every box instead of showing the previous episode's
		// entries.
		targetWordSetArr = null;
		targetSentenceSet = null;
		targetSentenceSetArr = null;

		targetWordSet = epDatatemp.rpt_voca;
		targetSentenceSet = epDatatemp.rpt_sentence;
		
		if(!string.IsNullOrEmpty(targetWordSet))
		{
			// Split does not trim, so "cat, dog" gives "cat" and " dog"; text without commas
			// becomes a one-element array.
			if(targetWordSet.Contains(",") == true)
			{
				targetWordSetArr = targetWordSet.Split(',');
			}
			else
			{
				targetWordSetArr = new string[1];
				targetWordSetArr[0] = targetWordSet;
			}
		}
		
		if(!string.IsNullOrEmpty(targetSentenceSet))
		{
			if(targetSentenceSet.Contains(",") == true)
			{
				targetSentenceSetArr = targetSentenceSet.Split(',');
			}
			else
			{
				targetSentenceSetArr = new string[1];
				targetSentenceSetArr[0] = targetSentenceSet;
			}
		}
		
		SetWordCard(targetWordSetArr);
		SetSentenceCard(targetSentenceSetArr);
	}

	
	public void Reposition()
	{
		StartCoroutine("ScrollviewReposition");
	}

	IEnumerator ScrollviewReposition()
	{
		yield return new WaitForSeconds(0.01f);
		if(detailScrollview != null)
		{
			detailScrollview.ResetPosition();
		}
		// The grids are laid out before the table that holds them, and the scroll view is reset
		// again afterwards; the background anchors and the outer table follow last.
		gridWord.Reposition();
		gridSentences.Reposition();
		tableWordNSentences.Reposition();
		detailScrollview.ResetPosition();	
		
		spriteBG.ResetAnchors();
		svIntable.Reposition();
	}
	
	// 단어 카드 세팅
	private void SetWordCard(string[] reprotDataWordBundle)
	{
		// Null means there is nothing to show, so every box is hidden.
		if(reprotDataWordBundle == null)
		{
			Debug.Log("funcName : SetWordCard() , reportData null");
			for(int i =0; i < WordBoxBundle.Length;i++)
			{
				WordBoxBundle[i].SetActive(false);
			}
			return;
		}
		
		// Shows one box per entry; entries past the box count are dropped, so 5 words and 4 boxes
		// show the first 4.
		for(int i =0; i < WordBoxBundle.Length;i++)
		{
			if(i < reprotDataWordBundle.Length)
			{
				WordBoxBundle[i].SetActive(true);
				WordBoxBundle[i].GetComponentInChildren<UILabel>().text = reprotDataWordBundle[i];
				WordBoxBundle[i].GetComponent<UISprite>().color = OBBEVOColor.arrLevel[levelNum];
			}
			else
			{
				WordBoxBundle[i].SetActive(false);
			}
		}
	}
	
	// 문장 카드 세팅
	private void SetSentenceCard(string[] reprotDataSentenceBundle)
	{
		if(reprotDataSentenceBundle == null)
		{
			Debug.Log("funcName : SetSentenceCard() , reportData null");
			for(int i =0; i < sentenceBoxBundle.Length;i++)
			{
				sentenceBoxBundle[i].SetActive(false);
			}
			return;
		}
		
		// Same rule as the word boxes: extra sentences past the box count are not shown.
		for(int i =0; i < sentenceBoxBundle.Length;i++)
		{
			if(i < reprotDataSentenceBundle.Length)
			{
				sentenceBoxBundle[i].SetActive(true);
				sentenceBoxBundle[i].GetComponentInChildren<UILabel>().text = reprotDataSentenceBundle[i];
				sentenceBoxBundle[i].GetComponent<UISprite>().color = OBBEVOColor.arrLevel[levelNum];
			}
			else
			{
				sentenceBoxBundle[i].SetActive(false);
			}
		}
	}
}
