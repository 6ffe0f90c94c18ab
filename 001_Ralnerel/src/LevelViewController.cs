/*
 * Keeps one level page from levelViewArray visible at a time, picked by nSelectTap, and swaps it
 * for the episode panel when a step is opened. Most public methods forward to the page at
 * nSelectTap, so that index has to stay inside the array, and SetLevelScrollView clamps it.
 * Opening the episode panel stacks this object on the header's close list, and the reset,
 * tab-switch and close paths pop it again.
 */
using UnityEngine;
public class LevelViewController : MonoBehaviour
{
	public LevelView[]		levelViewArray;
	public GameObject		episodeViewController;
	
	private int	nSelectTap;
	private int nOldSelectTap;
	
	private int actionIndex = 0;
	
	public void ResetView()
	{
		// An inactive controller returns here, and its indices and pages stay as they were.
		if( !this.gameObject.activeSelf ) return;
	
		this.nSelectTap		= 0;
		this.nOldSelectTap	= 0;
		
		for( int i = 0; i < levelViewArray.Length; ++i )
		{
			levelViewArray[i].ResetPositionScrollView();
			// Each page is told its own index. Because nSelectTap was just set to 0, only page 0
			// is reset and shown, and every other page is hidden.
			levelViewArray[i].nTapIndex = i;
			
			if( i == this.nSelectTap )
			{
				levelViewArray[i].ResetView();
			}
			else
			{
				levelViewArray[i].HideView();
			}
		}
		
		episodeViewController.SetActive( false );
		Linker.headerController.PopCloseObj(this.gameObject);
	}
	
	public void RefreshView()
	{
		// While the episode panel is open, only that panel refreshes and the hidden level page is
		// left alone.
		if( episodeViewController.activeInHierarchy ) 
		{
			episodeViewController.GetComponent<EpisodeViewController>().RefreshView();
			return;
		}
			
		levelViewArray[nSelectTap].RefreshView();
	}
	
	public void SetLevelScrollView( int nTapIndex )
	{
		// Out-of-range indices are clamped. With six pages, -1 becomes 0 and 9 becomes 5.
		if( nTapIndex < 0 )
			nTapIndex = 0;
		else if( nTapIndex >= levelViewArray.Length )
			nTapIndex = levelViewArray.Length - 1 ;
		
		// Re-selecting the current tab does nothing, so an open episode panel stays open.
		if( this.nSelectTap == nTapIndex )
		{
			return;
		}
		
		// The old index is kept so its page can be hidden after the new one is reset.
		nOldSelectTap	= nSelectTap;
		nSelectTap		= nTapIndex;
		
		levelViewArray[nSelectTap].ResetView();

		levelViewArray[nOldSelectTap].HideView();

		episodeViewController.SetActive( false );
		Linker.headerController.PopCloseObj(this.gameObject);
	}
	
	public void SelectTap(int tapIndex)
	{
		
	}

	
	public void ShowEpisodeView(string stepID)
	{
		// The current level page is hidden, not reset, so CloseEpisodeList can show it again as it
		// was.
		levelViewArray[nSelectTap].HideView();
		episodeViewController.SetActive(true);
			
		episodeViewController.GetComponent<EpisodeViewController>().ResetView(stepID);
		Linker.headerController.StackCloseObj(this.gameObject);
	}
	
	public void CloseView()
	{
		this.CloseEpisodeList();
	}
				
	public void CloseEpisodeList()
	{
		levelViewArray[nSelectTap].ShowView();
		episodeViewController.SetActive( false );
		Linker.headerController.PopCloseObj(this.gameObject);
	}
	
	public void DeleteMode(bool bEdit)
	{
		levelViewArray[nSelectTap].DeleteMode(bEdit);
	}
	
	public void ShowActionReady()
	{
		levelViewArray[nSelectTap].ShowActionReady();
	}
	
	public void ShowAction()
	{
		levelViewArray[nSelectTap].ShowAction();
	}
	
	public void DragAction(string stepID, bool isRecommend, float delay = 0.0f)
	{
		levelViewArray[nSelectTap].DragAction(stepID, isRecommend, delay);
	}
	
	public void StepCompleteAction()
	{
		levelViewArray[nSelectTap].StepCompleteAction();
	}
	
	public void StepRecommendAction()
	{
		levelViewArray[nSelectTap].StepRecommendAction();
	}
	
	public void StopStrongAction()
	{
		levelViewArray[nSelectTap].StopStrongAction();
	}
	
	public void EpCompleteAction(string stepID)
	{
		// 에피소드 보기에 클릭된 상태로 액션을 해야 한다.		
		ShowEpisodeView(stepID);
		
		episodeViewController.GetComponent<EpisodeViewController>().EpCompleteAction();
	}

	public void EpRecommendAction()
	{
		// The episode panel for the recommended step is opened only when the flow-clear flag is
		// false. Either way, the episode and level-page recommend effects both run.
		if(! PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().IsFlowClearEp())
		{
			// 에피소드 보기에 클릭된 상태로 액션을 해야 한다.
			RecommendData data = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();
			ShowEpisodeView(data.recommendStepId);
		}
		episodeViewController.GetComponent<EpisodeViewController>().EpRecommendAction();
		levelViewArray[nSelectTap].StepRecommendAction();
	}

	private void Start()
	{
	}
}
