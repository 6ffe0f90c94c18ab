/*
 * Shows play-time averages: the user's and the members' averages over a span of days, and one
 * entry per day. CreateAverageData turns a whole-number value into a bar filled against 60 and a
 * label split into hours and minutes. Data is read from the report manager's range statistics on
 * every refresh, and the layout is reset after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatisticsStudyTime : ReportViewSystem {
	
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
		
		statData = PritevioPlatform.GetReportManager().GetStatisticsRangeData().playTimeAverageData;
		
		myAverageWithinDay.ResetView(CreateAverageData(statData.myAverageWithinDays));
		memberAverageWithinDay.ResetView(CreateAverageData(statData.memberAverageWithinDays));
		
		// dayAverageArray must not be longer than dayAveryArray; unlike the count view, these bars
		// are not scaled to the highest day.
		for(int i = 0; i < dayAverageArray.Length; i++)
		{
			AverageData data = CreateAverageData(statData.dayAveryArray[i].myAverege);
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
	
	private AverageData CreateAverageData(string aver)
	{
		AverageData averData = new AverageData();
		averData.progressRate = 0f;
		averData.strTop = string.Empty;
		averData.strMid = string.Empty;
		averData.strBot = string.Empty;
		averData.date = string.Empty;
		
		// int.Parse throws on a non-integer value.
		int nTemp = int.Parse(aver);
		
		// The bar fills against 60, e.g. 45 gives 0.75, and 60 or more gives a full bar.
		if(nTemp >= 60)
		{
			averData.progressRate = 1f;
		}else
		{
			averData.progressRate = nTemp / 60.0f;
		}
		
		// Integer division splits the value, e.g. 90 gives 1 and 30.
		int nHour = nTemp / 60;
		int nMin = nTemp % 60;
		
		string strHourMsg = PritevioPlatform.GetLocalizeManager().ReturnId("hr");
		string strMinMsg = PritevioPlatform.GetLocalizeManager().ReturnId("min");

		// When both parts are non-zero they go on the top and bottom lines, e.g. 90 shows 1 hour
		// above 30 minutes. Whole hours such as 120 show only "2" hours in the middle. Anything
		// below 60, including 0, shows only minutes in the middle.
		if(nHour > 0 && nMin > 0)
		{
			averData.strTop = strHourMsg.Replace("[p0]", nHour.ToString());
			averData.strBot = strMinMsg.Replace("[p0]", nMin.ToString());
		
		}else if(nHour > 0)
		{
			averData.strMid = strHourMsg.Replace("[p0]", nHour.ToString());
			
		}else
		{
			averData.strMid = strMinMsg.Replace("[p0]", nMin.ToString());
		}
		
		return averData;
	}
	
	void Start () {
		
	}
}
