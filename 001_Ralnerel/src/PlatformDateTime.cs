/*
 * Supplies the app's current date. Once SetNewServerTime has run, GetDateTime returns the stored
 * server time; before that it returns the device clock. LocalSessionController passes each saved
 * server date in and reads CheckNewServerDate to skip its offline check.
 */
using System;
using System.Globalization;
using UnityEngine;


public class PlatformDateTime : MonoBehaviour
{
    public DateTime ReliableStandardLocalSessionDate { get; private set; } //이걸 쓰는 모든 기능은 네트워크 연결이 전제된 상황이다...
    DateTime serverTime;
    bool newServerTime = false ;

    public DateTime GetDateTime()
    {
        if (newServerTime)
        {
            // The stored value is returned as it was set; it does not advance with the time that
            // has passed since.
            return GetServerTime();
        }
        else
        {
            if (SystemGlobal.offlineMode)
            {
                return DateTime.Now;
            }
            else
            {
                return DateTime.Now;
            }
        }
    }

    public DateTime GetShortDateTimeNow()
    {
        // Converting to the short date string and parsing it back drops the time of day, giving
        // today at midnight.
        string shortStringNow = DateTime.Now.ToShortDateString();
        return DateTime.Parse(shortStringNow);
    }

    public DateTime GetServerTime()
    {
        return serverTime;
    }

    public void SetNewServerTime(string serverDate)
    {
        bool bResult = DateTime.TryParse(serverDate, out serverTime);
        // The flag is set even when parsing fails; in that case the device clock at this moment is
        // stored. Either way, CheckNewServerDate returns true afterwards.
        newServerTime = true ;
        if (!bResult)
        {
            {
                serverTime = System.DateTime.Now;
            }
        }
    }

    public bool CheckNewServerDate()
    {
        return newServerTime;
    }

    public string ConvertDateTimeToEnglishFormat(DateTime date)
    {
        // The invariant culture keeps the ddd day name and the separators in English.
        return date.ToString("MM/dd/yyyy (ddd)", CultureInfo.InvariantCulture);
    }

    public string ConvertDateTimeToEnglishFormat(string strDate)
    {
        DateTime convDate = DateTime.Parse(strDate);
        return convDate.ToString("MM/dd/yyyy (ddd)", CultureInfo.InvariantCulture);
    }
}
