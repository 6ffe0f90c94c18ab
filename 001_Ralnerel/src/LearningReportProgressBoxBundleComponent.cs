/*
 * Spreads one step's episodes over an array of progress boxes.
 */
using UnityEngine;

public class LearningReportProgressBoxBundleComponent : MonoBehaviour {
	
	public LearningReportProgressBoxComponent[] learningReportProgressBoxComponentBundle;

	public void Refresh(ReportStepData rptData)
	{
		// Box i+1 gets episode i, and box 0 also gets episode 0. With 5 boxes, episodes 0 to 3
		// fill boxes 1 to 4, so both episode arrays need at least Length-1 entries.
		for(int i = 0; i < learningReportProgressBoxComponentBundle.Length-1; i++) // 마지막것은 컨텐츠 타이틀박스 컴포넌트여서 -1
		{
			string stepNumText = rptData.level+" - "+rptData.stepNum.ToString();
			string title = rptData.stepTitle;

			if(i == 0)
			{
				learningReportProgressBoxComponentBundle[0].Refresh(stepNumText,title,rptData.episdoeIdBundle[i],rptData.episdoeCompleteBundle[i],rptData.level);
			}
			learningReportProgressBoxComponentBundle[i+1].Refresh(stepNumText,title,rptData.episdoeIdBundle[i],rptData.episdoeCompleteBundle[i],rptData.level);
		}
	}
}
