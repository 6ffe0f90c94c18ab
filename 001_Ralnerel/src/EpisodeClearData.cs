/*
 * Records one cleared episode and counts the whole days since its end date.
 */
using UnityEngine;
using System;

public class EpisodeClearData
{
	public string episodeId;
	public string endDateTime;
    public bool bSampleType;
    public int resultLastDay;

    public int GetResultLastDay()
    {
        DateTime now = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
        // Parsing the short date string drops the time of day, so days count from midnight: an
        // episode that ended yesterday at 23:00 gives 1 at any hour today.
        DateTime last = DateTime.Parse(DateTime.Parse(this.endDateTime).ToShortDateString());
        TimeSpan tempSpan = now.Subtract(last);
        resultLastDay = tempSpan.Days;
        return tempSpan.Days;
    }
}
