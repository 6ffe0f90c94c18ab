/*
 * Shows two ranked lists, favourite episodes and favourite songs, from the report manager's rank
 * data. Each RankView slot is filled from the list entry at its own index. Each list is replaced
 * by its empty placeholder when no slot is filled. Guests also see the sample markers, and a
 * coroutine started at the beginning of each refresh resets the layout after a short delay.
 */
using UnityEngine;
using System.Collections;

public class StatisticsRankEpisode : ReportViewSystem {
	
	public UIScrollView scrollView;
	public UITable table;
	public UIGrid grid;
	
	public RankView[] rankEpisodeArray;
	public RankView[] rankSongArray;
	public GameObject[] sampleObjArray;
	public GameObject episodeListObj;
	public GameObject songListObj;
	public GameObject emptyEpisode;
	public GameObject emptySong;
	// Data 
	private RankEpisodeData rankData;
	
	#region implemented abstract members of ReportViewSystem
	
	public override void PopPage ()
	{
		base.PopPage ();
	}
	public override void ClosePage ()
	{
		base.ClosePage ();
		CloseView();
	}
	public override void ShowView ()
	{
		gameObject.SetActive(true);
		
		ResetView();
		
		PushThisPage();
	}
	public override void ResetView ()
	{
		RefreshView();
	}
	public override void RefreshView ()
	{
		// Started by name before the slots change; the 0.01 s wait makes it run after this method
		// has filled them.
		StartCoroutine("RePositioncoroutine");
		
		
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
		{
			foreach(GameObject obj in sampleObjArray)
			{
				obj.SetActive(true);
			}
		}else
		{
			foreach(GameObject obj in sampleObjArray)
			{
				obj.SetActive(false);
			}
		}
		
		// The rank data is read again on every refresh.
		rankData = PritevioPlatform.GetReportManager().GetStatisticsRankData().playRankEpisodeData;
		
		int nCount = 0;
		for(int i = 0; i < rankEpisodeArray.Length; i++)
		{
			// A slot is shown only when the list has a non-empty entry at its index. The rank
			// shown is the position, so ["a","","c"] shows ranks 1 and 3 and hides slot 2.
			if(i < rankData.faverEpisodeList.Count)
			{
				if(rankData.faverEpisodeList[i].Length > 0)
				{
					nCount++;
					
					rankEpisodeArray[i].gameObject.SetActive(true);
					rankEpisodeArray[i].ResetView((i+1), rankData.faverEpisodeList[i]);
				}else
				{
					rankEpisodeArray[i].gameObject.SetActive(false);
				}
			}else
			{
				rankEpisodeArray[i].gameObject.SetActive(false);
			}
		}
		// nCount counts the filled slots; with none, the list is hidden and the empty placeholder
		// shown.
		if(nCount > 0)
		{
			episodeListObj.SetActive(true);
			emptyEpisode.SetActive(false);
		}else
		{
			episodeListObj.SetActive(false);
			emptyEpisode.SetActive(true);
		}
		
		// Reset so the song list is counted on its own.
		nCount = 0;
		
		for(int i = 0; i < rankSongArray.Length; i++)
		{
			if(i < rankData.faverSongList.Count)
			{
				if(rankData.faverSongList[i].Length > 0)
				{
					nCount++;
					
					rankSongArray[i].gameObject.SetActive(true);
					rankSongArray[i].ResetView((i+1), rankData.faverSongList[i]);
				}else
				{
					rankSongArray[i].gameObject.SetActive(false);
				}
			}else
			{
				rankSongArray[i].gameObject.SetActive(false);
			}
		}
		if(nCount > 0)
		{
			songListObj.SetActive(true);
			emptySong.SetActive(false);
		}else
		{
			songListObj.SetActive(false);
			emptySong.SetActive(true);
		}
	}
	
	IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(.01f);
		
		if(scrollView != null)
		{
			scrollView.ResetPosition();
		}
		
		// Recentring happens only when the grid carries a UICenterOnChild.
		if(grid != null && grid.GetComponent<UICenterOnChild>() != null)
		{
			grid.GetComponent<UICenterOnChild>().Recenter();
		}
		
		if(table != null)
			table.Reposition();
	}
	
	public override void CloseView ()
	{
		gameObject.SetActive(false);
	}

	#endregion
	
	void Start () {
		
	}
}
