/*
 * Pairs one day's average, kept as text, with its recorded date.
 */
using UnityEngine;

public class DayAverageData
{
    public string myAverege = string.Empty;
    public string recordDate = string.Empty;
}
