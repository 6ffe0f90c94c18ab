/*
 * Draws one stage's evaluation panel from PlatformMapController data each time the panel is
 * enabled. The first enable caches the controller, and the evaluation objects under child 0 then
 * child 2. Every enable then shows the stars of the evaluation named in pdMapEvaA[stageNum]. It
 * also removes the lock overlay of any evaluation that the controller's pdTargetEvaluation names
 * for this stage.
 */
using UnityEngine;

public class PfMapEvaluation : MonoBehaviour {
	public int stageNum;
	int count;
	int number;
	GameObject[] evaluationArray;
	PlatformMapController pMc;	
	int checkInstance = 0;
	public int lastSelectButtonNum;
	void OnEnable()
	{
		if(checkInstance == 0)
		{
		pMc = GameObject.Find("PlatformManager(Platform)").GetComponent<PlatformMapController>();
		count = gameObject.transform.GetChild(0).GetChild(2).childCount;
		evaluationArray = new GameObject[count];
			for(int i=0;i<count;i++)
			{
			evaluationArray[i] = gameObject.transform.GetChild(0).GetChild(2).GetChild(i).gameObject;
			}
			checkInstance = 1;
		}
		// Re-read on every enable, so star and unlock changes made in the controller appear when
		// the panel reopens.
		int evaluationNum = pMc.pdMapEvaA[stageNum].evaluationNumber;
		int starNum = pMc.pdMapEvaA[stageNum].starPoint;		
		SetStar(evaluationNum, starNum);
		UnlockBlock();
	}	

	public void OnStartEvaluation()
	{
		Debug.Log("unlockTest");
		pMc.UnlockTargetEvaluation(0, 0, 3);
	}
	
	// 평가 언락 신청이 있으면 해금해준다.
	void UnlockBlock()
	{
		int targetStageNum = pMc.pdTargetEvaluation.stageNum;
		int evaluationNum = pMc.pdTargetEvaluation.evaluationNum;
		// Only a target for this panel's stageNum applies; the lock overlay is child 2 of that
		// evaluation.
		if (targetStageNum == stageNum)
		{
			Debug.Log ("aaaa!!!!!!!!!!!!!!!!!!!!!!!!!!!!aa");
			evaluationArray[evaluationNum].transform.GetChild(2).gameObject.SetActive(false);
		}
	}
	
	public void Num0()
	{
		number = 0;
	}
	public void Num1()
	{
		number = 1;
	}
	public void Num2()
	{
		number = 2;
	}
	public void Num3()
	{
		number = 3;
	}
	public void Num4()
	{
		number = 4;
	}
	// 기존의 별이 있으면 재설정 하지 않고 최신의 별만 활성화 
	void SetStar(int gobNum, int starNum)
	{
		// Stars sit under child 1, then child 1, at indices 0 to 2; a count of 0 or above 3 shows
		// none.
		if(starNum == 1)
			evaluationArray[gobNum].transform.GetChild(1).GetChild(1).GetChild(0).gameObject.SetActive(true);
		if(starNum == 2)
		{
			evaluationArray[gobNum].transform.GetChild(1).GetChild(1).GetChild(0).gameObject.SetActive(true);
			evaluationArray[gobNum].transform.GetChild(1).GetChild(1).GetChild(1).gameObject.SetActive(true);
		}
		if(starNum == 3)
		{
			evaluationArray[gobNum].transform.GetChild(1).GetChild(1).GetChild(0).gameObject.SetActive(true);
			evaluationArray[gobNum].transform.GetChild(1).GetChild(1).GetChild(1).gameObject.SetActive(true);
			evaluationArray[gobNum].transform.GetChild(1).GetChild(1).GetChild(2).gameObject.SetActive(true);
		}
	}
}
