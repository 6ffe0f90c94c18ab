/*
 * Keeps the stage map's state in memory: one progress entry and one evaluation entry per stage,
 * plus the last clicked thumbnail and the last unlocked evaluation. Start must run before any save
 * or unlock call, because it builds the arrays and both targets and sets each target's stageNum to
 * 9999 until a click or unlock replaces it. A click or an unlock records its target and then sets
 * that stage's roadLength.
 */
using UnityEngine;

public class PlatformMapController : MonoBehaviour
{
	public PDMapProgress[] pdMapProA { get; set; }
	public PDMapEvaluation[] pdMapEvaA { get; set; }
	public PDStageData[] pdMapStage { get; set; }
	
	/// <summary>
	/// Sets the size of both arrays, so stage numbers passed in must be 0 to 2; any other value
	/// throws IndexOutOfRangeException.
	/// </summary>
	private int totalStageNumber = 3;
	
	public PDTargetThumbnail pdTargetThumbnail;
	public PDTargetEvaluation pdTargetEvaluation;

	void Start()
	{
		pdMapProA = new PDMapProgress[totalStageNumber];
		
		for (int i = 0; i < totalStageNumber; i++)
		{
			pdMapProA[i] = new PDMapProgress();
		}
		
		pdMapEvaA = new PDMapEvaluation[totalStageNumber];
		
		for (int i = 0; i < totalStageNumber; i++)
		{
			pdMapEvaA[i] = new PDMapEvaluation();
		}
		
		
		pdTargetThumbnail = new PDTargetThumbnail();
		pdTargetThumbnail.stageNum = 9999;
		
		pdTargetEvaluation = new PDTargetEvaluation();
		pdTargetEvaluation.stageNum = 9999;
	}
		
	
	
	public void SaveClickButtonData(int mStageNum, int mThumbNailGobNum)
	{
		pdTargetThumbnail.stageNum	  = mStageNum;
		pdTargetThumbnail.thumbnailNum = mThumbNailGobNum;
				
		// Progress counts every thumbnail up to and including the clicked one. Clicking thumbnail
		// 2 of stage 1 sets pdMapProA[1].roadLength to 3.
		SaveProgress(mStageNum, mThumbNailGobNum+1);
	}
		
	/// <summary>
	/// Overwrites the value rather than keeping the larger one, so a later click on an earlier
	/// thumbnail shortens the road.
	/// </summary>
	private void SaveProgress(int stageNum, int mRoadLength)
	{
		pdMapProA[stageNum].roadLength = mRoadLength;
	}
	
	private void SaveEvaluation(int stageNum, int evaluationGobNum, int starPoint)
	{
		pdMapEvaA[stageNum].evaluationNumber = evaluationGobNum;
		pdMapEvaA[stageNum].starPoint = starPoint;
	}

	private void SaveSetStage(int mStageNum)
	{
	}
	
	public PDTargetThumbnail GetTargetThumbnail()
	{
		return pdTargetThumbnail;
	}
	
	/// <summary>
	/// UnlockTargetEvaluation(0,0,3) gives stage 0 evaluation 0 three stars and sets its roadLength
	/// to 1.
	/// </summary>
	public void UnlockTargetEvaluation(int mStageNum, int mEvaluationNum,  int starPoint)
	{
		pdTargetEvaluation.stageNum		 = mStageNum;
		pdTargetEvaluation.evaluationNum = mEvaluationNum;

		SaveEvaluation(mStageNum, mEvaluationNum, starPoint);
		SaveProgress(mStageNum, mEvaluationNum+1);
	}
	

	void Update()
	{
		// S and 2 load SLP_Main, Q loads empty, 1 loads SLP_Intro, 3 unlocks stage 0's first
		// evaluation, and G logs both targets.
		if(Input.GetKeyDown(KeyCode.S))
		{
			Application.LoadLevel("SLP_Main");
		}

		if(Input.GetKeyDown(KeyCode.Q))
		{
			Application.LoadLevel("empty");
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			Application.LoadLevel("SLP_Intro");
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			Application.LoadLevel("SLP_Main");
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			UnlockTargetEvaluation(0,0,3);
		}
		
		if(Input.GetKeyDown(KeyCode.G))
		{
			int stageNumber;
			int thumbnailNumber;
			
			stageNumber		= GetTargetThumbnail().stageNum;
			thumbnailNumber = GetTargetThumbnail().thumbnailNum;
	
	        Debug.Log("StageNumber : " + stageNumber + " // ThumbnailNumber : " + thumbnailNumber);

		
			// The second log reuses the thumbnail labels but prints the evaluation target's stage
			// and evaluation numbers.
			stageNumber		= pdTargetEvaluation.stageNum;
			thumbnailNumber = pdTargetEvaluation.evaluationNum;
	
	        Debug.Log("StageNumber : " + stageNumber + " // ThumbnailNumber : " + thumbnailNumber);
		}
	}
}
