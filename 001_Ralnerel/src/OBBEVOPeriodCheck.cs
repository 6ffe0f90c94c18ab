/*
 * Checks period strings against the platform clock. A period is either "start,end" or a single end
 * date, and each part is parsed with DateTime.Parse.
 */
using UnityEngine;
using System;

public static class OBBEVOPeriodCheck  {

	public static bool IsCheckPeriodDate( string periodDate )
	{
		// A null or empty period counts as outside any period.
		if (string.IsNullOrEmpty(periodDate)) return false;

		//기간이 있는 모든 것이 서버에서 출발 : 
		//서버가 날라고하는 시간  만들어 준 시간  
		DateTime time = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
		string[] date = periodDate.Split(',');
		
		// With two parts, now must lie between start and end, both inclusive. A single date only
		// needs to be at or after now.
		if (date.Length == 2)
		{
			DateTime startDate = DateTime.Parse (date[0]);
			DateTime endDate = DateTime.Parse (date[1]);

			//현재이후이고 이전시간이여하 함 
			if (DateTime.Compare(time, startDate) >= 0 &&
			    DateTime.Compare(endDate, time) >= 0   
			    )
			{
				return true;
			}
			PDebug.Log ("Error : Date Format (Two Format) !!!!!!!!!!!!!!!!!!!!!!!!!");
		}
		else
		{
			DateTime date1 = DateTime.Parse( periodDate );
			
			if (DateTime.Compare(date1, time) >= 0)
			{    
				return true;
			}
		}

		return false;
	}

	public static int GetRemainDay( string periodDate)
	{
		if (string.IsNullOrEmpty(periodDate)) return 0;

		DateTime time = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();

		//split에서 , 여부 체크
		TimeSpan interval;
		// With a comma, the first part is read as the end date.
		if( periodDate.Contains(",") )
		{
			string[] date = periodDate.Split(',');
			
			if (date.Length != 2)
			{
				PDebug.Log ("Error : Date Format !!!!!!!!!!!!!!!!!!!!!!!!!");
				return 0;
			}            
			
			DateTime endDate = DateTime.Parse (date [0]);
			
			interval = endDate.Subtract (time);  
		}
		else
		{
			DateTime endDate = DateTime.Parse (periodDate);
			interval = endDate.Subtract (time);
		}
		
		//남은 잔수 
		if (interval.TotalDays > 0)
		{
			// The cast truncates, so 2.9 days left returns 2, and a past or current end date
			// returns 0.
			return ((int)interval.TotalDays);
		}

		return 0; 
	}
	
}
