/*
 * Handles the end of an episode's cut scene. EndScene sends completion analytics, updates
 * recommendation and quest progress, saves the clear record through SaveClearData, and then hands
 * off to LoadScene to decide what plays next. Two static fields drive an all-play mode, in which
 * LoadScene walks the finished episode's step by index. These fields outlive scene loads until
 * Initialization resets them. In normal mode LoadScene finds the finished episode in its step's
 * list and offers the following one through a popup, or returns to the main scene when none
 * follows or the player can neither open nor afford it.
 */
using UnityEngine;

public class CutSceneManager : MonoBehaviour
{
	public bool checkCamerainput = false;
	public bool checkCamerainput2 = false;

	public string currentEpId;
	public string currentStepId;

	/// <summary>
	/// Index into the step's episode bundle used in all-play mode. LoadScene increments it before
	/// reading, so the first clear moves it from 0 to 1.
	/// </summary>
	public static int allPlayCurrentEpNumber = 0;
	/// <summary>
	/// When true, LoadScene takes the all-play path instead of the next-episode popup. Being
	/// static, it survives scene loads along with the index above.
	/// </summary>
	public static bool bAllPlayState = false;

	void Start()
	{

	}

	/// <summary>
	/// Resets both all-play statics, which puts LoadScene back on the normal path.
	/// </summary>
	public static void Initialization()
	{
		allPlayCurrentEpNumber = 0;
		bAllPlayState = false;
	}

	/// <summary>
	/// The order matters. Analytics and quest updates read the current episode id, and
	/// SaveClearData records the clear. Only then may LoadScene start another episode or switch
	/// scenes.
	/// </summary>
	public void EndScene()
	{
		Debug.Log("EndScene");

		string epId = PritevioPlatform.GetAppManager().GetEpId();

		//GA 에피소드 완료 시점
		GASendLog.SendEvent(GATYPE.EVENT.LABEL.completed, epId, string.Empty, string.Empty, string.Empty, string.Empty,string.Empty,false);

		//Facebook page view
		FBLog.AppEvent("ViewedContent", 0f, "ContentID", epId);

		//추천 플레이리스트 양말 습득 데이터 쌓기
		PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().AddClearEpidAtRecommendData(epId);

		//미션달성 스마트 폰 한바퀴 돌리기
		PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().QuestTotalPlayAdd();
		//미션달성 각단계별 하루에 에피소드를 하나라도 플레이 하였는가
		PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().QuestCompleteLevelPlayAtleastOneEpisode(PritevioPlatform.GetAppManager().GetEpId());

		SaveClearData();

		LoadScene(PritevioPlatform.GetAppManager().GetEpId());
	}

	/// <summary>
	/// Both branches record the clear in local play history. With network access it also logs the
	/// finish and the play time in minutes; without it, it adds an entry to the offline history
	/// manager.
	/// </summary>
	void SaveClearData()
	{
		if(Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
		{
			string seqEpId = PritevioPlatform.GetAppManager().GetEpId();
			
			Debug.Log("SaveClearData : " + seqEpId + ",  allPlayCurrentEpNumber : " + allPlayCurrentEpNumber);
			
			PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().SetLocalPlayHistoryData(seqEpId);

			TapjoyLog.EpisodeFinish(seqEpId);

			// Elapsed seconds become minutes: 150 s gives 2.5. The N0 log below rounds only the
			// printed value.
			float currentPlayTime = PritevioPlatform.GetStopWatchTimer().GetElapseTimeSec(); 
			float changeMinute = currentPlayTime / 60;

			PDebug.Log(changeMinute.ToString("N0"));

			// A result of exactly zero is reported as one minute.
			if(changeMinute == 0)
			{
				changeMinute = 1;
			}
			
			PritevioPlatform.GetAppManager().GetActionLogController().ActionLogEpisodeEnd(changeMinute);
		}
		else
		{			
			string seqEpId = PritevioPlatform.GetAppManager().GetEpId();			
			
			PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().SetLocalPlayHistoryData(seqEpId);
			
			float currentPlayTime = PritevioPlatform.GetStopWatchTimer().GetElapseTimeSec(); 

			PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetPlayHistoryOffLineModeManager().AddHistory();
		}
	}

	/// <summary>
	/// Chooses what follows the finished episode epId, using the table data to locate its step and
	/// that step's ordered episode bundle.
	/// </summary>
	void LoadScene(string epId)
	{
		if(bAllPlayState == true)
		{
			// Advanced before the lookup. With five episodes in the step, values 1 to 4 play those
			// entries, and 5 fails the bound check below and ends the run.
			allPlayCurrentEpNumber += 1;

			int stepLevel = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(epId);
			string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epId);
			
			SequenceData sd = PritevioPlatform.GetTableData().GetSequenceDataController().GetSequence(stepLevel);
			SequenceStepData ssd = sd.GetStepData(stepId);
			SequenceEpisodeData[] sed = ssd.GetSequenceEpisodeDataBundle();

			if((sed.Length - 1) >= allPlayCurrentEpNumber)
			{
				string targetEp = sed[allPlayCurrentEpNumber].episode_id;

				PritevioPlatform.GetContentResourceController().EpisodePlay(stepId, targetEp);
			}
			else
			{
				Debug.Log(" targetStep Last Episode Clear ");
				
				// The app scene state is set to End before the main scene loads.
				PritevioPlatform.GetAppManager().SetCurrentAppSceneState(AppSceneState.End);
				
				Application.LoadLevel("Obbevo_Main_Scene");
			}
		}
		else//일반적인 플레이
		{
			int stepLevel = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepLevelAtEpisodeId(epId);
			string stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(epId);
			
			SequenceData sd = PritevioPlatform.GetTableData().GetSequenceDataController().GetSequence(stepLevel);
			SequenceStepData ssd = sd.GetStepData(stepId);
			SequenceEpisodeData[] sed = ssd.GetSequenceEpisodeDataBundle();

			// indexValues is the position after the match. A match at i=2 in a 4-entry bundle
			// gives 3, so entry 3 is offered. A match at i=3 gives 4, which equals Length and
			// returns to the main scene.
			int indexValues = 0; // 배열에서 선택한 에피소드 발견하여 체크
			for(int i = 0; i < sed.Length; i++)
			{
				if(sed[i].episode_id == epId)
				{
					indexValues = i+1;
					//선택한 에피소드 다음 에피소드 출력
					if(indexValues == sed.Length)
					{
						PDebug.Log("해당 스텝의 마지막 에피소드 입니다. 메인화면으로 이동합니다.");
						Application.LoadLevel("Obbevo_Main_Scene");
						return;
					}

					string nextEp = sed[indexValues].episode_id;
					
					//keep point episode check
					if(PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission(nextEp))
					{
						Debug.Log("NextPlayShowPopup havepermission");
						PritevioPlatform.GetQuickPopupManager().NextPlayShowPopup(nextEp, false);
					}
					else
					{
						Debug.Log("NextPlayShowPopup point");
						if(PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint() >= PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost())
						{
							PritevioPlatform.GetQuickPopupManager().NextPlayShowPopup(nextEp, true);
						}
						else
						{
							Application.LoadLevel("Obbevo_Main_Scene");
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads the same test scene whether the request succeeded or failed.
	/// </summary>
	void ResultFunc(ApiResultData aRd)
	{
		if (aRd.Success()) 
		{
			Application.LoadLevel("TestActionLogScene");
		}
		else
		{
			Application.LoadLevel("TestActionLogScene");
		}
	}
}
