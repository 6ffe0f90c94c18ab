/*
 * Lists the three statistics summary cards, giving each a type key, then lays them out after a
 * short delay. It is a page in the ReportViewSystem stack: ShowView pushes it, PopPage hides the
 * tab bar and rebuilds it, and both send a screen log.
 */
using UnityEngine;
using System.Collections;

public class StatisticsMain : ReportViewSystem {
	
	public UIScrollView scrollView;
	public UITable table;
	public UIGrid grid;
	
	public StatisticsCard[] selectCardsArray;
	public GameObject tab;
	
	#region implemented abstract members of ReportViewSystem
	
	public override void PopPage ()
	{
		base.PopPage ();
		
		tab.SetActive(false);
		
		ResetView();
		
		GASendLog.SendScreen("parent_statlist");
	}
	public override void ClosePage ()
	{
		base.ClosePage ();
		
		gameObject.SetActive(false);
	}
	
	public override void ShowView ()
	{	
		ResetView();
		
		GASendLog.SendScreen("parent_statlist");
		
		PushThisPage();
	}
	public override void ResetView ()
	{
		gameObject.SetActive(true);
		
		RefreshView();
	}
	public override void RefreshView ()
	{
		// Keys for the cards in order; selectCardsArray may hold at most three cards, because the
		// loop indexes this array with the card index.
		string[] strStatTitle = 
		{
			"m_stat_time_new",
			"m_stat_play_new",
			"m_stat_rank_new"
		};
		
		for(int i = 0; i < selectCardsArray.Length; i++)
		{
			if(strStatTitle[i] != null)
				selectCardsArray[i].ResetView(strStatTitle[i]);
		}
		
		// Started by name, so renaming RePositioncoroutine breaks this call without a compile
		// error.
		StartCoroutine("RePositioncoroutine");
	}
	
	IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(0.01f);
		
		// Content is centred when all cells fit: e.g. cellWidth 200 with 3 children makes 600, so
		// a 720-wide panel centres and a 500-wide panel aligns left.
		float itemsWidth = grid.cellWidth * grid.GetChildList().Count;
		if(scrollView.GetComponent<UIPanel>().width > itemsWidth)
		{
			scrollView.contentPivot = UIWidget.Pivot.Center;
		}else
		{
			scrollView.contentPivot = UIWidget.Pivot.Left;
		}
		
		if(grid != null)
			grid.Reposition();
		
		if(table != null)
			table.Reposition();
		
		if(scrollView != null)
		{
			scrollView.ResetPosition();
		}
	}
	
	public override void CloseView ()
	{
		gameObject.SetActive(false);
	}

	#endregion
	
	public int GetSelectCardIndexByObj(GameObject obj)
	{
		for(int i = 0; i < selectCardsArray.Length; i++)
		{
			// Returns the card's position, or -1 when obj is none of the cards.
			if(selectCardsArray[i].gameObject.Equals(obj))
			{
				return i;
			}
		}
		
		return -1;
	}
	
	void Start () {
		
	}
	
	private void OnEnable()
	{
		// Layout runs again on every enable, not only on refresh.
		StartCoroutine("RePositioncoroutine");
	}
}
