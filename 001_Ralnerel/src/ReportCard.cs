/*
 * One card in the list of finished episodes. SetData looks up the episode, its step id and the
 * step cell in the table data, then fills the titles, the type icon and the level colors. It also
 * computes how many days ago the episode ended and loads a thumbnail. The card keeps the clear
 * data so a click can open the detail page through the card controller.
 */
using UnityEngine;
using System;


public class ReportCard : MonoBehaviour {

	public WrapContentComponent warpContentComponent;
	public ReportLearningCardController reportLearningCardController;
	public EpisodeClearData episodeClearData;

	public UILabel stepTitle;
	public UILabel titleNumber;
	public UILabel episodeType;
	public UILabel episodeTitle;
	public UILabel endDate;
	public UILabel lastStudyDay;
	public UISprite episodeTypeSprite;
	public UITexture texture;

	public int index;

	private string lastStudyDayValue;

	////////////
	///샘플태그
	/////////
	public GameObject sampleTagRibonGob;


	/////////////
	///Life Cycle
	/////////////
	void OnDisable() 
	{
		if(texture.mainTexture == null)
		{
			return;
		}

		// Destroys the assigned texture outright, so it must not be shared; SetData assigns a new
		// one each time.
		UnityEngine.Object.DestroyImmediate(texture.mainTexture);
	}

	/////////////
	///기능
	/////////////
	public void SetData(EpisodeClearData data, int mIndex)
	{
		index = mIndex;

		TableDataManager tableData = PritevioPlatform.GetTableData();
		EpisodeData epDatatemp = tableData.GetEpisodeDataController().GetEpisodeData(data.episodeId);
		string stepId = tableData.GetSequenceDataController().GetStepIdAtEpisodeId(data.episodeId);
		StepCellData stepData = tableData.GetContentsDataController().GetStepCellData(stepId);

		stepTitle.text = stepData.step_title;
		titleNumber.text = stepData.step_Num;
		titleNumber.color = OBBEVOColor.arrLevel[int.Parse(stepData.step_Level)];
		
		episodeType.text = epDatatemp.ep_type;
		// The sprite name uses the type value plus one; ep_type_value 2 gives "icon_03".
		episodeTypeSprite.spriteName = "icon_0"+(epDatatemp.ep_type_value+1).ToString();
		episodeTypeSprite.color = OBBEVOColor.arrLevel[int.Parse(stepData.step_Level)];
	
		episodeTitle.text = epDatatemp.ep_title;
		endDate.text = PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(data.endDateTime);
		
		DateTime currentDateTime = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
		// Parsing, cutting to the date and parsing again drops the time, so Days counts from
		// midnight of the end day. An episode that ended yesterday at 23:00, checked now at 01:00,
		// gives 1.
		DateTime episodeEndDateTime = DateTime.Parse(DateTime.Parse(data.endDateTime).ToShortDateString());
		TimeSpan diffenceTimeInfo = currentDateTime.Subtract(episodeEndDateTime);
		
		lastStudyDayValue = string.Empty;
		// More than 15 days leaves the label empty; a negative difference also passes this test
		// and shows its negative number.
		if(diffenceTimeInfo.Days <= 15)
		{
			if(diffenceTimeInfo.Days == 0)
			{
				lastStudyDayValue = PritevioPlatform.GetLocalizeManager().ReturnId("today"); //오늘
			}
			else
			{
				string dayValueId = PritevioPlatform.GetLocalizeManager().ReturnId("updated_daysago"); //일전
				string dayValue = diffenceTimeInfo.Days.ToString();
				
				lastStudyDayValue = dayValue+" "+dayValueId; 
			}
		}
		
		lastStudyDay.text = lastStudyDayValue;
		
		episodeClearData = data;


		//////////////
		///SAMPLE TAG
		/////////////
		if(data.bSampleType)
		{
			sampleTagRibonGob.SetActive(true);
		}
		else
		{
			sampleTagRibonGob.SetActive(false);
		}


		
		// THUMB NAIL Image set by samsung memory leak issue 
		texture.mainTexture = TextureConverter.ThumbNailImageSet(texture,data.episodeId);
	}

	public void OnClickThisCard() // 버튼 클릭 
	{
		// A card that has not been filled ignores clicks.
		if(episodeClearData == null)
		{
			return;
		}
		
		reportLearningCardController.OnOpenDetailPage(episodeClearData);
	}

}
