/*
 * Holds one progress rate with three text lines and a date string.
 */
using UnityEngine;

public class AverageData {
    public float progressRate;
    public string strTop = string.Empty;
    public string strMid = string.Empty;
    public string strBot = string.Empty;
    public string date = string.Empty;
}
