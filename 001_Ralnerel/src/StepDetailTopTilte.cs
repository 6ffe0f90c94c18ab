/*
 * Fills the step header with its number, title and level color, and chooses a play or heart look
 * for the play-all control based on permissions.
 */
using UnityEngine;

public class StepDetailTopTilte : MonoBehaviour
{
	private int _CurrentLevel;
	public int currentLevel{
		get { return this._CurrentLevel; }
		set { this._CurrentLevel = value; }
	}
	
	public UILabel labelLevenNum;
	public UILabel labelTitle;
	public UILabel labelHeadLine;

	public UISprite spriteObjtive;	
	public UISprite spriteAllPlay;	
	public UISprite spriteAllPlayIcon;
		
	public void ResetView( StepCellData objData  )
	{
		StepData stepData = PritevioPlatform.GetTableData().GetStepDataController().GetStepData (objData.step_id);
		labelLevenNum.text	= objData.step_Num;
		labelTitle.text = stepData.step_title;
		
		// step_Level indexes the color table directly, so it must parse to an integer within the
		// bounds of arrLevel.
		labelLevenNum.color = OBBEVOColor.arrLevel[ int.Parse(objData.step_Level) ];
		spriteObjtive.color = labelLevenNum.color;
		
		bool isPublic = PritevioPlatform.PermissionManager.PermissionController.IsLevelPermission( int.Parse(objData.step_Level) );
		if (true == isPublic) {
			spriteAllPlay.color = OBBEVOColor.arrLevel[1];
			spriteAllPlayIcon.spriteName = "btn_play";
		}
		else
		{
			// When the level is locked, the play look still shows if at least 4 of the step's
			// episodes are permitted; with only 3 permitted, the heart shows.
			int nCount = 0;
			for( int i = 0; i < objData.episodeData_Array.Length; i++)
			{
				isPublic = PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission( objData.episodeData_Array [i].episode_id );
				if( true == isPublic ){
					nCount++;
				}
			}
			
			if(nCount >= 4)
			{
				spriteAllPlay.color = OBBEVOColor.arrLevel[1];
				spriteAllPlayIcon.spriteName = "btn_play";
			}else
			{
				spriteAllPlay.color = OBBEVOColor.iconColor01;
				spriteAllPlayIcon.spriteName = "btn_heart";
			}
		}
	}
	
}
