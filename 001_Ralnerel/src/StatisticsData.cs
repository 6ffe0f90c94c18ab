/*
 * Holds averages as strings that default to "0", plus a fourteen-slot daily list that the
 * constructor fills.
 */
using UnityEngine;
using System;

#region Request 데이터

public class StatisticsData
{
    public string myAverageWithinDays = "0";
    public string memberAverageWithinDays = "0";
    public string myEntireAverage = "0";
    public string memberEntireAverage = "0";
    public DayAverageData[] dayAveryArray = new DayAverageData[14];

    public StatisticsData()
    {
        DateTime now = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetShortDateTimeNow();
        for (int i = 0; i < this.dayAveryArray.Length; i += 1)
        {
            this.dayAveryArray[i] = new DayAverageData();
            // Index 0 is today and index i is i days earlier, so index 13 is thirteen days before
            // today, each stored as a short date string.
            this.dayAveryArray[i].recordDate = now.AddDays(-i).ToShortDateString();
            this.dayAveryArray[i].myAverege = "0";
        }
    }
}
#endregion
