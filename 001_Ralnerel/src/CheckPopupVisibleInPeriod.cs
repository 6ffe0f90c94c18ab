/*
 * Decides whether a popup should show again, using PlayerPrefs keys prefixed with the popup kind
 * to remember that its hide checkbox was ticked and on which day of the year.
 */
using UnityEngine;
using System;

public class CheckPopupVisibleInPeriod
{

    public bool IsPopupVisibleInPeriod(string popupKind, int invisiblePeriod)
    {
        if (PlayerPrefs.GetInt(popupKind + "IsClickCheckBox") == 0)
        {
            return true;
        }
        int today = System.DateTime.Now.DayOfYear;
        // A saved day above today is handled by adding 365, e.g. saved on day 360 and checked on
        // day 5 gives 370 - 360 = 10 days.
        if (today - PlayerPrefs.GetInt(popupKind + "DayOfYear") < 0)
        {
            today = today + 365; 
        }
        // Hiding lasts while the gap is at most invisiblePeriod; once it is exceeded the checkbox
        // flag is cleared, so later calls return true without date math.
        if (today - PlayerPrefs.GetInt(popupKind + "DayOfYear") > invisiblePeriod)
        {
            PlayerPrefs.SetInt(popupKind + "IsClickCheckBox", 0);
            return true; 
        }
        return false;
    }
    public void SavePropertyForCheckVisible(string popupKind)
    {
        PlayerPrefs.SetInt(popupKind + "DayOfYear", System.DateTime.Now.DayOfYear);
        PlayerPrefs.SetInt(popupKind + "IsClickCheckBox", 1);
    }
}
