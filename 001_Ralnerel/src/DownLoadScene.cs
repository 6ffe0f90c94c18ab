/*
 * Sets up the download scene. Awake hides both platform download panels, and Start activates only
 * the Android panel and starts its download with the step id, episode id and preview flag held by
 * the content resource controller. SetDownLoadSceneViewData fills the step number, title,
 * localized description and thumbnail from a step cell. It chooses colours and a background from
 * the cell's level string, which is parsed to an integer and used as an array index. ShowProgress
 * turns on progress-bar segments as the rate passes 0 and 1.
 */
using UnityEngine;

public class DownLoadScene : MonoBehaviour
{
	public GameObject[] levelMainBackBgBundle;	// 0/1/2/3/4		배경
	public GameObject[] progressBarBundle;		// 0/1/2			프로그레스바

	public UILabel labelStepNumber;
	public UILabel labelStepNumberTumbnail;
	public UILabel labelStepTitle;
	public UILabel labelStepContentText;
	public UITexture tumbnailTexture;

	public UISprite[] progressBarSpriteGobBundle;	// 튜토리얼 / 모션 / 프로그램 / 과학 / 수학

	public GameObject downLoadAndroid;
	public GameObject downLoadIos;

	void Awake()
	{
		TapjoyLog.PageView("Download-ios");
		downLoadAndroid.SetActive(false);
		downLoadIos.SetActive(false);
	}	
	
	void Start()
	{
		GameObject download = downLoadAndroid;
		download.SetActive(true);
		download.GetComponent<DownLoadAndroid>().StartDownload(PritevioPlatform.GetContentResourceController().GetDownLoadStepId(), PritevioPlatform.GetContentResourceController().GetDownLoadEpisodeId(), PritevioPlatform.GetContentResourceController().GetDownLoadPreviewCheck());
	}
	//////////////////////////////////////////////////////////////////////////

	// 스텝 셀에서 들어 올 때 
	public void SetDownLoadSceneViewData(StepCellData mStepCellData)
	{
		StepData mStepData = PritevioPlatform.GetTableData().GetStepDataController().GetStepData(mStepCellData.step_id);

		// Step Cell
		labelStepNumber.text = mStepCellData.step_Num;
		labelStepNumberTumbnail.text = mStepCellData.step_Num;
		labelStepTitle.text = mStepData.step_title;
        // The description is looked up under Step_details_ followed by the step id; for example,
        // step id 12 gives Step_details_12.
        string strStepContentText = "Step_details_" + mStepData.step_id;
        labelStepContentText.text = PritevioPlatform.GetLocalizeManager().ReturnId(strStepContentText);

		labelStepNumber.color = OBBEVOColor.arrLevel[int.Parse(mStepCellData.step_Level)];
		labelStepNumberTumbnail.color = OBBEVOColor.arrLevel[int.Parse(mStepCellData.step_Level)];

        int stepLevel = int.Parse(mStepCellData.step_Level);
        // Level 0 gets no extra background. Any other level turns on the background at that index,
        // so levelMainBackBgBundle needs an entry for every level that is used.
        if (stepLevel != 0)
        {
            levelMainBackBgBundle[stepLevel].SetActive(true);
        }
		SetProgressBarColor(mStepCellData.step_Level);

		tumbnailTexture.mainTexture = Resources.Load("ThumbnailIcon/" + mStepCellData.step_ImgURL) as Texture2D;
		
	}
	
	public void ShowProgress(float fRate)
	{
		// Segment 1 turns on once any progress is reported and segment 2 at completion. Neither is
		// turned off here.
		if (fRate > 0)
        {
			progressBarBundle[1].SetActive(true);
        }

		if (fRate >= 1)
        {
            progressBarBundle[2].SetActive(true);
        }
	}

	//프로그래스바 색상 변경
	public void SetProgressBarColor(string level)
	{
		for (int i = 0;i < progressBarSpriteGobBundle.Length;i++)
		{
			progressBarSpriteGobBundle[i].color = OBBEVOColor.arrLevel[int.Parse(level)];
		}
	}

	private void InitializeProgressBar()
	{
		for(int i = 0;i < progressBarBundle.Length ; i++)
		{
			progressBarBundle[i].SetActive(false);
		}
		
		progressBarBundle[0].SetActive(true);
	}

	void OnDestroy()
	{
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent -= new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);
	}
}
