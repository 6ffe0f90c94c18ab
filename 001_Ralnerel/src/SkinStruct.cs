/*
 * Holds one skin's id, date window, on/off flag and background color. GetActivity reports the skin
 * as active only when the flag is on and today falls inside the window.
 */
using System;
using UnityEngine;

public struct SkinStruct
{
	public string id ;
	public DateTime startDate;
	public DateTime endDate ;
	bool isActivity;
	
	public bool isUseBG;
	public Color bgColor;
	
	public void SetIsActivity(bool acitivity)
	{
		isActivity = acitivity;
	}
	
	public bool GetActivity()
	{
		DateTime currentTime = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();

		// Drops the time of day, so both the start and end dates count as inside the window.
		DateTime currentDate = DateTime.Parse(currentTime.ToShortDateString());
		if(isActivity && DateTime.Compare(currentDate, startDate) >= 0 && DateTime.Compare(currentDate, endDate) <= 0){
			return true;
		}
		
		return false;
	}
	
	public void SetPeriodDate(string peDate)
	{
		if(!string.IsNullOrEmpty(peDate) ){
			// Text like "A~B" gives start A and end B. Input with no separator sets only the
			// start, and null or empty input sets both to the fixed fallback date.
			string[] periodArr = peDate.Split(new char[]{',', '.', '~'});
			
			if(periodArr.Length > 0){
				if(!string.IsNullOrEmpty(periodArr[0]))
					startDate = DateTime.Parse(periodArr[0]);
				if(periodArr.Length > 1 && !string.IsNullOrEmpty(periodArr[1]))
					endDate = DateTime.Parse(periodArr[1]);
				return;
			}
		}
		
		startDate = DateTime.Parse("2000-01-01");
		endDate = DateTime.Parse("2000-01-01");
	}
}
