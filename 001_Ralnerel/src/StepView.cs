/*
 * Fills one step cell of the level list from table data: title, number, level color, thumbnail,
 * free and daily badges, lock and per-episode medals. ResetView or RefreshView must run first,
 * since the other methods read cellData and step_ID. Play-history recommendation state decides
 * whether the medals of just-cleared episodes start dimmed. StepCompleteAction then reveals them
 * one by one. The same state decides whether the highlight object stringPosition is shown. The
 * thumbnail is released on disable and reloaded on enable.
 */
using UnityEngine;
using System.Collections;

/*
 * 
 * StepView Data.
 * 
 * */

public class StepView : MonoBehaviour {

	public UITexture tumbnailTexture;         //스텝 티켓 텍스쳐.

	public GameObject downButton;

	public GameObject playButton;

	public GameObject deleteButton;

	public UILabel episodeStepName;           

	public UILabel episodeStepNumber;        

	public GameObject[] EpCompleteArray;

	public UISprite[] enSignArray;

	public string step_ID = string.Empty;       //이 스텝 셀의 ID+

	public bool isEdit;

	public GameObject actionObj;

	public GameObject spriteFree;

	public GameObject spriteDaily;

	public GameObject spriteLock;

	public GameObject stringPosition;

	/// <summary>
	/// Seconds of fade-in elapsed in the current medal animation, reset at the start of each one.
	/// </summary>
	private float alphaRate;

	/// <summary>
	/// Length in seconds of the medal scale and fade animation.
	/// </summary>
	private float actionTime = 0.5f;

	public StepCellData cellData
	{
		get;
		set;
	}

	/// <summary>
	/// Reloads the thumbnail dropped by OnDisable, but only once cell data exists.
	/// </summary>
	void OnEnable(){
		if( tumbnailTexture != null && cellData !=null)
		{
			if(tumbnailTexture.mainTexture == null)
			{
				tumbnailTexture.mainTexture = TextureConverter.ThumbNailImageOrigin(tumbnailTexture,cellData.step_ImgURL);
			}
		}
	}

	void OnDisable(){
		if(tumbnailTexture != null && cellData !=null)
		{
			if(tumbnailTexture.mainTexture == null)
			{
				return;
			}
			tumbnailTexture.mainTexture = null;
		}
	}
	
	/// <summary>
	/// The delete button ends up visible only when editing and the step is flagged as downloaded.
	/// The highlight is recomputed because edit mode hides it.
	/// </summary>
	public void DeleteMode(bool bEdit){
		isEdit = bEdit;

		if(deleteButton != null)
		{
			deleteButton.SetActive(bEdit);
		}

		bool isDownLoad = PritevioPlatform.GetContentResourceController().GetDownLoadDataPlayerPrefs(cellData.step_id);

		if(isDownLoad == false)
		{
			if(deleteButton != null)
			{
				deleteButton.SetActive(false);
			}
		}

		SetStrongActionObj();
	}

	public void ResetView(string stepID){

		step_ID = stepID;
		
		isEdit = false;

		RefreshView();
	}

	public void RefreshView(){
		
		cellData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(step_ID);

		if(deleteButton != null)
		{
			deleteButton.SetActive(isEdit);
		}

		// 한글 영문 스텝명이 다르기 때문에 default로 set하고 언어설정값에 변경
		episodeStepName.text = cellData.step_title;

		episodeStepNumber.text = cellData.step_Num;
		// step_Level is parsed as an integer and used as an index into the level color table; for
		// example "2" picks arrLevel[2].
		episodeStepNumber.color = OBBEVOColor.arrLevel[int.Parse(cellData.step_Level)];

		if(tumbnailTexture != null)
		{
			tumbnailTexture.mainTexture = TextureConverter.ThumbNailImageOrigin(tumbnailTexture,cellData.step_ImgURL);
		}

		CheckCompleteEp();
		SetLock();

		bool isFreeEpisodeData = false;
		bool isDailyFreeEpisodeData = false;
		// Each badge stays on once any episode of the step grants that permission, and later
		// episodes are not queried for it. With no episodes, the badges keep their previous state.
		for(int i = 0 ; i < cellData.episodeData_Array.Length; i++)
		{
			if(isFreeEpisodeData == false)
			{
				isFreeEpisodeData = PritevioPlatform.PermissionManager.PermissionController.IsFreePermission(cellData.episodeData_Array[i].episode_id);
				spriteFree.SetActive(isFreeEpisodeData);
			}
			if(isDailyFreeEpisodeData == false){
				isDailyFreeEpisodeData = PritevioPlatform.PermissionManager.PermissionController.IsDailyFreePermission(cellData.episodeData_Array[i].episode_id);
				spriteDaily.SetActive(isDailyFreeEpisodeData);
			}
		}

		SetStrongActionObj();
	}

	//play버튼 down버튼 진행.
	private void SetDownloadState(){
		bool isDownLoad = PritevioPlatform.GetContentResourceController().GetDownLoadDataPlayerPrefs(cellData.step_id);

		if(playButton != null)
		{
			playButton.SetActive(isDownLoad);
		}

		if(downButton != null)
		{
			downButton.SetActive(!isDownLoad);
		}
	}

	//스탭의 클리어메달들을 설정한다.
	private void CheckCompleteEp(){
		//추천이 있는 경우 강조해제
		if(PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().IsFlowClearEp())
		{
			// Special medal handling applies only when the last flow cleared episodes, the first
			// cleared episode belongs to this step and the recommendation is step type. Every
			// other case falls back to SetProgress.
			RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();

			string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(rData.clearEpIdList[0]);

			if(step_ID.Equals(stepId))
			{
				switch (rData.recommendType) {
				case RecommendType.stepType:
				{
					for(int i =0 ; i < cellData.episodeData_Array.Length ; i++)
					{
						EpisodeData epData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(cellData.episodeData_Array[i].episode_id);
						bool isProgress = cellData.episodeData_Array[i].isProgress;
						// Episodes in the clear list get the uncleared medal look so the reveal
						// animation can show them later; others keep their progress state. An
						// empty clear list leaves that medal untouched.
						for(int j = 0 ; j < rData.clearEpIdList.Count ; j++)
						{
							if(epData.ep_id.Equals(rData.clearEpIdList[j]))
							{
								SetProgressSprite(EpCompleteArray[i],false,epData.ep_type_value);
								break;
							}
							SetProgressSprite(EpCompleteArray[i],isProgress,epData.ep_type_value);
						}
					}
					break;
				}
				default:
				{
					SetProgress();
					break;
				}
				}
			}else{
				SetProgress();
			}
		}else{
			SetProgress();
		}
	}

	/// <summary>
	/// Sets each medal from its episode's progress flag; EpCompleteArray is indexed in the same
	/// order as episodeData_Array.
	/// </summary>
	private void SetProgress(){
		for(int i = 0; i < cellData.episodeData_Array.Length ; i++)
		{
			EpisodeData epData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(cellData.episodeData_Array[i].episode_id);
			bool isProgress = cellData.episodeData_Array[i].isProgress;
			SetProgressSprite(EpCompleteArray[i],isProgress,epData.ep_type_value);
		}
	}
	//에피소드 ID별 다른 스프라이트로 메달을 교체해준다.
	private void SetProgressSprite(GameObject obj,bool isChange,int ep_Type_Value){
		// Rebuilds each child sprite name as progress_0<level>_<part>, using the step level when
		// changed and 0 otherwise. The type-icon child takes 0 followed by episode type plus one.
		// Example: progress_00_01 with level "2" and type 1 becomes progress_02_02.
		char[] ch = {'_'};

		for(int i = 0 ; i < obj.transform.childCount ; i++){
			UISprite spriteValue = obj.transform.GetChild(i).GetComponent<UISprite>();
			string[] split = spriteValue.spriteName.Split(ch);
			if(isChange){
				split[1] = cellData.step_Level;
			}
			else{
				split[1] = "0";
			}
			if(spriteValue.name.Equals("Sprite_EpType_Icon")){

				split[2] = "0"+(ep_Type_Value+1);
			}
			string spriteValuestring = "progress_0"+split[1]+"_"+split[2];
			spriteValue.spriteName = spriteValuestring;
		}
	}

	private void SetLock(){
		// The lock shows when the service does not enable content of this step's level.
		spriteLock.SetActive(!OBBEVOServiceClient.IsServiceEnableContent(int.Parse(cellData.step_Level)));
	}

	public void ShowActionReady(){
		iTween.Stop(actionObj);
		// Stops any running tween so offsets don't stack, then drops the object by 1.5 widget
		// heights. ShowAction raises it by the same amount, so call this first.
		actionObj.transform.localPosition = new Vector3(actionObj.transform.localPosition.x,actionObj.transform.localPosition.y - GetComponent<UIWidget>().height * 1.5f,actionObj.transform.localPosition.z);
	}
	public void ShowAction(){
		iTween.Stop(actionObj);
		iTween.MoveTo(actionObj,iTween.Hash(
			"y",actionObj.transform.localPosition.y + GetComponent<UIWidget>().height * 1.5f,
			"time",0.8f,
			"easetype",iTween.EaseType.easeOutExpo,
			"islocal",true
			));
	}
	//강조 표시여부를 결정해준다.
	private void SetStrongActionObj()
	{
		//메인화면 distoryAction과 겹치는현상이 발생해서 그부분때문에 체크해준다.
		if(PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().isRecommend)
		{
			RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();

			// The highlight shows only while a recommendation is active, this is the recommended
			// step and edit mode is off.
			if(step_ID.Equals(rData.recommendStepId))
			{
				if(isEdit)
				{
					stringPosition.SetActive(false);
				}else
				{
					stringPosition.SetActive(true);
				}
			}else
			{
				stringPosition.SetActive(false);
			}
		}else
		{
			stringPosition.SetActive(false);
		}
	}
	
	//강조표시.
	public void StrongAction()
	{
		RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();
		if(step_ID.Equals(rData.recommendStepId))
		{
			stringPosition.SetActive(true);
			
			//메인화면 강조표시.
			Messenger.Broadcast("ON_MainScene_Recommend");
		}
	}

	public void StopStrongAction()
	{
		RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();
		if(step_ID.Equals(rData.recommendStepId))
		{
			// Only a step-type recommendation is cleared here, which also turns off the highlight;
			// other types keep it.
			if(rData.recommendType == RecommendType.stepType)
			{
				PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().isRecommend = false;
				stringPosition.SetActive(false);
			}
		}
	}

	/*레벨 셀렉트 UI에서 있는 부분.*/
	public void StepCompleteAction(){
		if(PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().IsFlowClearEp())
		{
			RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();

			string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(rData.clearEpIdList[0]);

			if(step_ID.Equals(stepId))
			{
				// An episode-detail recommendation plays no animation; only the step type starts
				// the medal reveal.
				switch (rData.recommendType) {
				case RecommendType.episodeDetailType:
				{
					break;
				}
				case RecommendType.stepType:
				{
					StartCoroutine("CompleteActionCoroutine");
					break;
				}
				}
			}
		}
	}

	IEnumerator CompleteActionCoroutine(){
		
		// Animates medals one at a time, 0.6 s apart, for this step's episodes in the clear list.
		// After one more second it tells the main screen to show its recommendation.
		for(int i =0 ; i < cellData.episodeData_Array.Length ; i++)
		{
			EpisodeData epData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(cellData.episodeData_Array[i].episode_id);
			RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();
			for(int j = 0 ; j < rData.clearEpIdList.Count ; j++)
			{
				if(epData.ep_id.Equals(rData.clearEpIdList[j]))
				{
					StartCompleteAction(i);
					yield return new WaitForSeconds(0.6f);
					break;
				}
			}
		}

		yield return new WaitForSeconds(1.0f);

		Messenger.Broadcast("ON_MainScene_Recommend");
	}
	
	private void StartCompleteAction(int nIndex){

		EpisodeData epData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(cellData.episodeData_Array[nIndex].episode_id);

		enSignArray[nIndex].spriteName = "icon_0" + (epData.ep_type_value+1).ToString();
		enSignArray[nIndex].color = OBBEVOColor.arrLevel[int.Parse(cellData.step_Level)];
		enSignArray[nIndex].alpha = 0.0f;
		enSignArray[nIndex].gameObject.SetActive(true);

		alphaRate = 0.0f;
		// Scales the sign down from ten times its size over actionTime. ChangeAlpa runs each frame
		// and CompleteActionEnd runs at the end, both receiving the slot index.
		iTween.ScaleFrom(enSignArray[nIndex].gameObject,iTween.Hash(					
			"scale",enSignArray[nIndex].transform.localScale *10,
			"time",actionTime,
			"easetype",iTween.EaseType.easeInCubic,
			"oncomplete","CompleteActionEnd",
			"oncompletetarget",this.gameObject,
			"oncompleteparams",nIndex,
			"onupdate","ChangeAlpa",
			"onupdatetarget",this.gameObject,
			"onupdateparams",nIndex
			));
	}

	private void ChangeAlpa(int nIndex){

		// Fades in linearly: with actionTime 0.5, alpha is 0.5 after 0.25 s; values above 1 are
		// not applied.
		alphaRate += Time.deltaTime;
		float aValue = alphaRate/actionTime;
		if(aValue <= 1.0f){
			enSignArray[nIndex].alpha = aValue;
		}
	}

	private void CompleteActionEnd(int nIndex){
		
		EpisodeData epData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(cellData.episodeData_Array[nIndex].episode_id);

		// Hides the animated sign and switches the medal to its cleared, level-colored look.
		enSignArray[nIndex].gameObject.SetActive(false);
		SetProgressSprite(EpCompleteArray[nIndex],true,epData.ep_type_value);
	}

	void Start () {
	}
}
