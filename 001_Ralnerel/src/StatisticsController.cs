/*
 * Switches the statistics screen between the main card list and one detail view per card. A tap on
 * a card maps the card's GameObject to its index in StatisticsMain, shows the detail view at that
 * same index in statMenuArray, and hides the list. ResetView returns to the list with every detail
 * view closed.
 */
using UnityEngine;

public class StatisticsController : ReportViewSystem {

	public ReportViewSystem statisticsMain;
	public ReportViewSystem[] statMenuArray;
	public TapController tabContorller;
	
	private int nSelectCardIndex = 0;
	private int nOldSelectCardIndex = 0;
	
	void OnEnable()
	{
		// Each enable returns the screen to the main list.
		ResetView();
	}
	
	#region implemented abstract members of ReportViewSystem
	
	public override void PopPage()
	{
		base.PopPage();
	}
	public override void ClosePage()
	{
		base.ClosePage();
	}
	public override void ShowView ()
	{
		gameObject.SetActive(true);
		
		ResetView();
	}
	public override void ResetView ()
	{
		nSelectCardIndex = 0;
		nOldSelectCardIndex = 0;
		
		statisticsMain.ShowView();
		tabContorller.ResetTap();
		// The tab bar is hidden on the list and shown again only when a card is chosen.
		tabContorller.gameObject.SetActive(false);
		
		for(int i = 0; i < statMenuArray.Length; i++)
		{
			statMenuArray[i].CloseView();
		}
	}
	public override void RefreshView ()
	{
		// Refreshes whichever view is visible: the list while it is active, otherwise the selected
		// detail view and the tabs.
		if(statisticsMain.gameObject.activeSelf == true)
		{
			statisticsMain.RefreshView();
			
		}else
		{
			statMenuArray[nSelectCardIndex].RefreshView();
			tabContorller.RefreshTap();
		}
	}
	public override void CloseView ()
	{
		gameObject.SetActive(false);
	}

	#endregion
	
	public void SelectCardByIndex(int nIndex)
	{
		nOldSelectCardIndex = nSelectCardIndex;
		nSelectCardIndex = nIndex;
		
		// nIndex must be a valid index into both statMenuArray and the tab bar.
		tabContorller.SelectTapButton(nSelectCardIndex);
		
		for(int i = 0; i < statMenuArray.Length; i++)
		{
			if(i == nIndex)
			{
				statMenuArray[i].ShowView();
				
			}else
			{
				statMenuArray[i].CloseView();
			}
		}
	}
	
	public void InputSelectCard(GameObject obj)
	{
		tabContorller.gameObject.SetActive(true);
		
		// The card order in StatisticsMain must match the order of statMenuArray, since one index
		// selects both.
		int nIndex = statisticsMain.GetComponent<StatisticsMain>().GetSelectCardIndexByObj(obj);
		
		// -1 means the object is not one of the cards.
		if(nIndex == -1)
			return;
		
		SelectCardByIndex(nIndex);
		
		GASendLog.SendScreen("parent_statlist_detail");
		
		statisticsMain.CloseView();
	}
	
	void Start () {
	
	}
}
