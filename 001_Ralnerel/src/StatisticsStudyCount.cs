/*
 * Shows play-count averages: the user's and the members' averages over a span of days as text, and
 * one bar per day scaled against the highest day. Data comes from the report manager's range
 * statistics on each refresh, and the layout is reset after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatisticsStudyCount : ReportViewSystem {
	
	public UIScrollView scrollView;
	public UITable table;
	public UIGrid grid;
	
	public AverageView myAverageWithinDay;
	public AverageView memberAverageWithinDay;
	public AverageView[] dayAverageArray;
	public GameObject[] sampleObjArray;
	
	private StatisticsData statData;
	#region implemented abstract members of ReportViewSystem
	
	public override void PopPage ()
	{
		base.PopPage();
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
		
		// Counts arrive as strings and are parsed with float.Parse, so they must be numeric.
		statData = PritevioPlatform.GetReportManager().GetStatisticsRangeData().playCountAverageData;
	
		myAverageWithinDay.ResetView(CreateAverageData(statData.myAverageWithinDays));
		memberAverageWithinDay.ResetView(CreateAverageData(statData.memberAverageWithinDays));
	
		// The first pass finds the highest daily value, which scales the bars.
		float fTotalMax = 0.0f;
		float fTemp = 0f;
		for(int i = 0; i < statData.dayAveryArray.Length; i++)
		{
			fTemp = float.Parse(statData.dayAveryArray[i].myAverege);
			if(fTemp > fTotalMax)
			{
				fTotalMax = fTemp;
			}
		}
		
		// dayAverageArray must not be longer than dayAveryArray, since both use the same index.
		for(int i = 0; i < dayAverageArray.Length; i++)
		{
			AverageData data = CreateAverageData(statData.dayAveryArray[i].myAverege);
		
			fTemp = float.Parse(statData.dayAveryArray[i].myAverege);
			// Each bar is its value divided by the maximum, e.g. days 2, 4 and 0 give 0.5, 1 and
			// 0. Values of zero or less skip the division, which also covers a maximum of 0.
			if(fTemp <= 0)
				data.progressRate = 0f;
			else
				data.progressRate = (fTemp) / (fTotalMax);
			data.date = statData.dayAveryArray[i].recordDate;

			dayAverageArray[i].ResetView(data);
		}	
	}
	
	IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(0.01f);
		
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
	
	/// <summary>
	/// Fills only the middle text, using the localized "times" string with "[p0]" replaced by the
	/// count; progressRate stays 0 unless the caller sets it.
	/// </summary>
	private AverageData CreateAverageData(string aver)
	{
		AverageData averData = new AverageData();
		averData.progressRate = 0f;
		averData.strTop = string.Empty;
		averData.strMid = string.Empty;
		averData.strBot = string.Empty;
		averData.date = string.Empty;
		
		string strTimeMsg = PritevioPlatform.GetLocalizeManager().ReturnId("times");
		averData.strMid = strTimeMsg.Replace("[p0]", aver);
		
		return averData;
	}
	
	void Start () {
		
	}
}
