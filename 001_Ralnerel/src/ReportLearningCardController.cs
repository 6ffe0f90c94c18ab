/*
 * Controls the list of finished-episode cards within the report page stack. OnOpenCardMenu and
 * PopPage both hide the detail page, show the list, refresh the wrap content, send a screen log
 * and re-sort after a short delay. Only OnOpenCardMenu pushes this page. Card clicks are forwarded
 * to the detail page controller.
 */
using UnityEngine;
using System.Collections;

public class ReportLearningCardController : ReportPageComponent {

	public UIScrollView mainCardPage;
	public WrapContentComponent warpContentComponent;
	public ReportLearningCardDetailPageController reportLearningCardDetailPageController;

	public bool checkOnce = false;

	public GameObject menuScrollPage;
	public GameObject detailPage;
	
	////////////////////
	///LIFE CYCLE
	//////////////////
	public override void PopPage ()
	{
		base.PopPage ();

		detailPage.SetActive(false);
		menuScrollPage.SetActive(true);

		warpContentComponent.RefreshData();
		
		GASendLog.SendScreen("parent_eplist", string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
		
		StartCoroutine("RepositionCoroutine");
	}
	
	public override void ClosePage ()
	{
		base.ClosePage ();
		
		menuScrollPage.SetActive(false);
	}
	/////////////////
	///기능
	/////////////////
	IEnumerator RepositionCoroutine()
	{
		// Sorting the children by name and resetting the scroll run after a short wait, once
		// RefreshData has run.
		yield return new WaitForSeconds(0.01f);
		warpContentComponent.GetComponent<UIWrapContent>().SortAlphabetically();
		mainCardPage.ResetPosition();

	}
	
	public void OnOpenCardMenu()
	{
		detailPage.SetActive(false);
		menuScrollPage.SetActive(true);
		warpContentComponent.RefreshData();
		
		StartCoroutine("RepositionCoroutine");
		
		GASendLog.SendScreen("parent_eplist", string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
		
		PushThisPage();
	}
	
	/// <summary>
	/// Passes the data through unchanged; the detail controller swaps the pages and pushes itself.
	/// </summary>
	public void OnOpenDetailPage(EpisodeClearData reportData)
	{
		reportLearningCardDetailPageController.OnOpenDetailPage(reportData);
	}
}
