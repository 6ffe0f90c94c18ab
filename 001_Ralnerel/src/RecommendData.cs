/*
 * Holds one recommendation: its type, the last played and recommended episode and step ids, and
 * the cleared episode ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecommendData 
{
    public RecommendType recommendType;
    public string lastPlayEpId;
    public string lastPlayStepId;
    public string recommendStepId;
    public string recommendEpId;
    public List<string> clearEpIdList = new List<string>();
}
