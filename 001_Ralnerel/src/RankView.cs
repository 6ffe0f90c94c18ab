/*
 * Fills one ranked-episode row. Given a rank number and an episode id, RefreshView looks up the
 * episode's step and episode records and writes the rank, level, step, titles and thumbnail into
 * the labels. It keeps the step id it found, so a click opens that step's objective.
 */
using UnityEngine;

public class RankView : ReportViewSystem {
	
	public UILabel labelRank;
	public UITexture texture;
	public UILabel labelLevel;
	public UISprite spriteLevelBox;
	public UILabel labelStepNum;
	public UILabel labelStepTitle;
	
	public UILabel labelEpisodeTitle;
	public UILabel labelSongTitle;
	
	private int rankNum = 1;
	private string epID = string.Empty;
	private string stepId = string.Empty;
	
	private void OnDisable()
	{
		// When the row is disabled, destroys whatever texture is on the UITexture, which releases
		// the thumbnail set in RefreshView.
		if(texture != null)
		{
			if(texture.mainTexture == null)
				return;
			DestroyImmediate(texture.mainTexture);
		}
	}
	
	public void ResetView(int rank, string strEpId)
	{
		rankNum = rank;
		epID = strEpId;
		// Rank and episode id are stored before this call because RefreshView reads both fields.
		ResetView();
	}
	
	#region implemented abstract members of ReportViewSystem
	
	public override void ResetView ()
	{
		RefreshView();
	}
	public override void RefreshView ()
	{
		stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epID);
		StepCellData playStep = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(stepId);
		EpisodeData episode = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(epID);
		
		// The localization key comes from the rank, e.g. rank 2 gives "rank_2".
		string strRank = "rank_"+rankNum.ToString();
		
		labelRank.text = PritevioPlatform.GetLocalizeManager().ReturnId(strRank);
		if(texture != null)
			texture.mainTexture = TextureConverter.ThumbNailImageSet(texture, epID);
		
		// Parsing drops leading zeros, e.g. step_Level "03" gives key "level3" and colour index 3;
		// the value must be numeric and within arrLevel.
		string strPlayStepLevel = "level" + int.Parse(playStep.step_Level);
		labelLevel.text = PritevioPlatform.GetLocalizeManager().ReturnId(strPlayStepLevel);
		
		spriteLevelBox.color = OBBEVOColor.arrLevel[int.Parse(playStep.step_Level)];
		
		labelStepNum.text = playStep.step_Num;
		labelStepTitle.text = playStep.step_title;
		
		if(labelEpisodeTitle != null)
			labelEpisodeTitle.text = episode.ep_title;
		if(labelSongTitle != null) 
		{
			labelSongTitle.text = episode.rpt_song;
		}
	}

	#endregion
	
	public void OnClick()
	{
		// Uses the step id from the last RefreshView; before any refresh it is empty.
		PritevioPlatform.GetPageSelector().CallStepObjective(stepId);
	}
	
	void Start () {
	
	}
}
