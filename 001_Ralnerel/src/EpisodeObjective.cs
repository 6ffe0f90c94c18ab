/*
 * Shows the objective panel either for an episode or for the step that contains it. ResetView
 * resolves the episode's step id through the sequence table, loads the step cell and episode
 * records, and then RefreshView fills the step view or the episode view according to isStep. Both
 * views load a thumbnail into the same texture and colour text and boxes by the step level parsed
 * as an index.
 */
using UnityEngine;

public class EpisodeObjective : MonoBehaviour
{
	public UILabel stepNumber;
	public UILabel stepTitle;

	public UITexture texEpImg;
	public EpisodePlayIcon playButton;

	public UISprite spriteEpTypeValue;
	public UILabel labelEpType;
	public UILabel labelTitle;
	public UISprite spriteTitleBox;

	public UILabel labelStepHeadline;
	public UILabel labelObjective_01;
	public UILabel labelObjective_02;
	public UILabel labelObjective_03;

    public StepCellData stepCellData;
    public EpisodeData episodeData;

	public bool isStep;

	void OnDisable()
	{
		// The thumbnail texture is destroyed whenever the panel is disabled. The null check covers
		// a panel that never loaded one.
		if(texEpImg.mainTexture == null)
			return;
		DestroyImmediate(texEpImg.mainTexture);
	}


	public void ResetView(string epId, bool is_Step = false)
	{
		isStep = is_Step;

        string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epId);
        
        stepCellData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(stepId);
        episodeData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(epId);
		
        RefreshView();
	}
	
	public void RefreshView()
	{
		// Even in episode mode the level colours come from stepCellData, so ResetView's step
		// lookup is needed in both modes.
		if(isStep)
		{
			SetStepObjective();
		}
		else
		{
			SetEpisodeObjective();
		}
	}

	// 스텝이미지 썸네일
	public void SetStepObjective()
	{
        StepData mStepData = PritevioPlatform.GetTableData().GetStepDataController().GetStepData(stepCellData.step_id);
		texEpImg.mainTexture = TextureConverter.ThumbNailImageSet(texEpImg, stepCellData.step_id);
        stepNumber.text = stepCellData.step_Num;
		stepNumber.color = OBBEVOColor.arrLevel[int.Parse(stepCellData.step_Level)];
        stepTitle.text = stepCellData.step_title;
        labelTitle.text = mStepData.step_headline;
		spriteTitleBox.color = OBBEVOColor.arrLevelBox[int.Parse(stepCellData.step_Level)];
	}

	// 에피소드 이미지 썸네일
	public void SetEpisodeObjective()
	{
		texEpImg.mainTexture = TextureConverter.ThumbNailImageSet(texEpImg, episodeData.ep_id);
		
		playButton.SetButtonIcon(episodeData.ep_id);

		spriteEpTypeValue.spriteName = "icon_0" + (episodeData.ep_type_value + 1);
		spriteEpTypeValue.color = OBBEVOColor.arrLevel[int.Parse(stepCellData.step_Level)];

		labelEpType.text = episodeData.ep_type;

		labelTitle.text = episodeData.ep_title;
		spriteTitleBox.color = OBBEVOColor.arrLevelBox[int.Parse(stepCellData.step_Level)];

		labelStepHeadline.text = episodeData.ep_headline;
		
		labelObjective_01.text = episodeData.ep_objective1;
		labelObjective_02.text = episodeData.ep_objective2;
		labelObjective_03.text = episodeData.ep_objective3;
	}

	void Start()
	{
	}
}
