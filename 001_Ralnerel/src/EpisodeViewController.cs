/*
 * Fills a fixed row of EpisodeView cards from one step and runs group effects on them. ResetView
 * logs the screen for the selected tab and calls RefreshView. RefreshView loads the step's cell
 * data, updates the title block and hands each card the episode id at its position. The complete
 * and recommend actions fan out to the cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EpisodeViewController : MonoBehaviour 
{
	public StepDetailTopTilte stepDetailTopTilte;
	public EpisodeView[] episodeViewArray;
	public GameObject AllPlayIcon;
		
	private StepCellData stepCellData;
	public string step_ID = string.Empty;
	
	public void ResetView( string stepID )
	{
		// Tabs 0 to 5 each log their own screen name; any other tab logs nothing.
		switch (Linker.main.GetSelectTap ()) {
			case 0:
				GASendLog.SendScreen("home_all_step", string.Empty, stepID, string.Empty,
				               string.Empty ,string.Empty , string.Empty , "home_all" , false);
			break;
			case 1:
				GASendLog.SendScreen("home_level1_step", string.Empty, stepID, string.Empty,
				               string.Empty ,string.Empty , string.Empty , "home_level1" , false);
			break;
			case 2:
				GASendLog.SendScreen("home_level2_step", string.Empty, stepID, string.Empty,
				               string.Empty ,string.Empty , string.Empty , "home_level2" , false);
			break;
			case 3:
				GASendLog.SendScreen("home_level3_step", string.Empty, stepID, string.Empty,
				               string.Empty ,string.Empty , string.Empty , "home_level3" , false);
			break;
			case 4:
				GASendLog.SendScreen("home_level4_step", string.Empty, stepID, string.Empty,
				               string.Empty ,string.Empty , string.Empty , "home_level4" , false);
			break;
			case 5:
				GASendLog.SendScreen("home_myep_step", string.Empty, stepID, string.Empty,
				               string.Empty ,string.Empty , string.Empty , "home_myep" , false);
			break;
		}
		step_ID = stepID;
		RefreshView ();
	}
	
	public void RefreshView() 
	{
		stepCellData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData( step_ID );
		stepDetailTopTilte.ResetView(stepCellData);
		
		
		
		for( int i = 0; i < episodeViewArray.Length; i ++ )
		{	
			// The step must list at least as many episodes as there are cards, or the index runs
			// past the array.
			episodeViewArray[i].ResetView( stepCellData.episodeData_Array[i].episode_id );	
		}
	}
	
	
	#region completeAction
	public void EpCompleteAction()
	{
		if (PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().IsFlowClearEp ()) {
			StartCoroutine( "CompleteActionCoroutine");
		}
	}
	
	/// <summary>
	/// With cards A, B and C, where B and C are cleared, B starts at 0.3 seconds and C at 0.8. The
	/// broadcast goes out at 2.3 seconds, after the 0.5-second gaps and the final 1-second wait.
	/// </summary>
	IEnumerator CompleteActionCoroutine()
	{	
		yield return new WaitForSeconds( 0.3f );
		RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();
		
		for( int i = 0; i < episodeViewArray.Length; i ++)
		{
			
			for( int j = 0 ; j < rData.clearEpIdList.Count; j++ ){
				if ( episodeViewArray[i].ep_ID.Equals( rData.clearEpIdList[j] ) ) {
					
					episodeViewArray[i].StartCompleteAction();
					yield return new WaitForSeconds( 0.5f );
					// A card can match at most once, so the inner search stops at the first hit.
					break;
				}
			}
		}
		
		yield return new WaitForSeconds( 1.0f );	
		Messenger.Broadcast("ON_MainScene_Recommend");
		
	}
	#endregion completeAction
	
	
	// 추천 연출
	public void EpRecommendAction()
	{
		for( int i = 0; i < episodeViewArray.Length; i ++)
		{										
			// Each card checks itself against the recommended id, so only matching cards show the
			// marker.
			episodeViewArray[i].StrongAction();
		}	
	}

	public void StopStrongAction()
	{
		for( int i = 0; i < episodeViewArray.Length; i ++)
		{										
			episodeViewArray[i].StopStrongAction();
		}	
	}

	void Start()
	{
	}
		
}
