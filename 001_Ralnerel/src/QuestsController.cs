/*
 * Sorts the quests held by QuestModel into mission, progress, complete and attendance lists and
 * answers queries about them. RequestQuestsList loads the quests; when they arrive,
 * RefreshQuestList sorts each one using its mission table row, and the app flow moves on to
 * platformData_setting_end. Checkin quests become attendance days. Other quests are checked
 * against local conditions such as account type, PlayerPrefs flags and counters, and purchase
 * counts. Today's attendance quest ID is kept in PlayerPrefs. Completion requests go through
 * QuestModel and the result is passed on to the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class QuestsController : MonoBehaviour
{
	/// <summary>
	/// Matches the resultQuestType 0 that QuestModel checks after a completion request.
	/// </summary>
	public enum ResultStateCompleteQuest { QUEST_ALERDY_COMPLETE = 0 }
	public delegate void OnResultCompleteQuestCallback(int resultQuestType);
	public OnResultCompleteQuestCallback onResultCompleteQuestCallback;

	public QuestModel questModel;
	
	private List<QuestData> missionQuestList = new List<QuestData> (); 
	// 진행 중인 퀘스트 목록
	private List<QuestData> ProgressQuestsList = new List<QuestData>(); 
	// 보상받기 대기중인 퀘스트 목록
	private List<QuestData> CompleteQuestsList = new List<QuestData>();
	// 출석퀘스트 목록
	private List<QuestData> AttendanceQuestsList = new List<QuestData> ();
	/// <summary>
	/// RefreshQuestList sets this back to true, then to false only when it finds an able checkin
	/// quest.
	/// </summary>
	private bool isToDayAttendanceComplete = true;

	/// <summary>
	/// Sum of the parsed rewards of every able non-checkin quest, rebuilt by RefreshQuestList.
	/// </summary>
	public int sumChancePoint = 0; // 진행중, 완료 퀘스트 하트 합

	public List<QuestData> GetMissionQuestList()
	{
		return missionQuestList;
	}

	public List<QuestData> GetProgressQuestsList()
	{
		return ProgressQuestsList;
	}

	public List<QuestData> GetCompleteQuestsList()
	{
		return CompleteQuestsList;
	}

	public List<QuestData> GetAttendanceQuestsList()
	{
		return AttendanceQuestsList;
	}

	/// <summary>
	/// Stored in PlayerPrefs, so the value is kept after the app restarts.
	/// </summary>
	public string GetToDayAttendanceQuestID()
	{
		return PlayerPrefs.GetString ("toDayAttendanceQuestID");
	}
	public void SetToDayAttendanceQuestID(string questId)
	{
		PlayerPrefs.SetString ("toDayAttendanceQuestID", questId);
	}
	/// <summary>
	/// Returns the 0-based position in AttendanceQuestsList, or -1 if the stored ID isn't in the
	/// list.
	/// </summary>
	public int GetToDayAttendanceCount()
	{
		return GetAttendanceDayByQuestID (GetToDayAttendanceQuestID ());
	}
	public bool GetIsToDayAttendanceComplete()
	{
		return isToDayAttendanceComplete;
	}
	void Awake()
	{
		questModel = GetComponentInChildren<QuestModel>();
	}
	/// <summary>
	/// Replaces any earlier list callback on the model before sending the request.
	/// </summary>
	public void RequestQuestsList()
	{
		questModel.onQuestsCallback = ResultQuestsList;
		questModel.RequestQuestsList ();
	}

	public void ResultQuestsList()
	{
		RefreshQuestList ();
		PritevioPlatform.GetFlowController().NextFlow(FlowName.platformData_setting_end);
	}

	/// <summary>
	/// Rebuilds every list and total from scratch, so it can run again after the model's list
	/// changes. Quests with no mission table row are left out of every list.
	/// </summary>
	public void RefreshQuestList()
	{
		ProgressQuestsList.Clear();
		CompleteQuestsList.Clear();
		missionQuestList.Clear ();
		AttendanceQuestsList.Clear ();
		sumChancePoint = 0;
		bool isFirstToDayDuplicate = false;
		isToDayAttendanceComplete = true;

		for (int i = 0; i < GetQuestsList ().Count; i++) {
			QuestData questData = GetQuestsList () [i];

			MissionData mData = PritevioPlatform.GetTableData ().GetMissionDataController ().GetMissionDataByID (questData.quest_ID);

			if (mData == null) {
				continue;
			}

			// Checkin quests keep server order. Quests before the first able one count as
			// complete. The first able one is also marked complete and saved as today's quest, and
			// every later one is marked not complete. Example with able flags [false, false, true,
			// true, false]: the complete flags become [true, true, true, false, false], and the
			// third quest becomes today's.
			if (mData.duplicateType.Equals ("checkin")) {
				if (questData.isAble) {	
					if (!isFirstToDayDuplicate) {
						isFirstToDayDuplicate = true;
						questData.isComplete = true;
						SetToDayAttendanceQuestID(questData.quest_ID);
						isToDayAttendanceComplete = false;
					} else {
						questData.isComplete = false;
					}
				} else if (isFirstToDayDuplicate) {
					questData.isComplete = false;
				} else {
					questData.isComplete = true;
				}

				AttendanceQuestsList.Add (questData);
			} else {
				// Non-checkin quests that are not able go into no list. For able ones, completion
				// is decided by CheckCondition. Each able quest adds its reward to sumChancePoint,
				// so a non-numeric reward throws FormatException.
				if (questData.isAble) {
					questData.isComplete = CheckCondition (questData.quest_ID);

					if (questData.isComplete)
						CompleteQuestsList.Add (questData);
					else
						ProgressQuestsList.Add (questData);
		
					sumChancePoint += int.Parse (mData.reward);
					missionQuestList.Add (questData);
				}
			}
		}
	}

	/// <summary>
	/// Maps each known quest ID to its local condition check; any other ID gives false.
	/// </summary>
	public bool CheckCondition(string questID)
	{

		bool result = false;

		if (questID.Equals ("m_join")) {
			result = IsConditionQuest0_join();
		} 
		else if (questID.Equals ("m_profile_1st")) {
			result = IsConditionQuest1_profile1st();
		} 
		else if (questID.Equals ("m_rpt_card")) {
			result = IsConditionQuest2_m_rpt_card();
		} 
		else if (questID.Equals ("m_rpt_report")) {
			result = IsConditionQuest3_m_rpt_report();
		} 
		else if (questID.Equals ("m_rpt_stat")) {
			result = IsConditionQuest4_m_rpt_stat();
		} 
		else if (questID.Equals ("m_play_ep_total5")) {
			result = IsConditionQuest5_m_play_ep_total5();
		} 
		else if (questID.Equals ("m_buy_month_1st")) {
			result = IsConditionQuest6_month_1st();
		} 
		else if (questID.Equals ("m_buy_month_again")) {
			result = IsConditionQuest7_month_again();
		} 
		else if (questID.Equals ("m_store_review")) {
			result = IsConditionQuest8_review();
		} 
		else if (questID.Equals ("m_sns_fb_like")) {
			result = IsConditionQuest9_fb_like();
		} 
		else if (questID.Equals ("m_sns_insta_like")) {
			result = IsConditionQuest10_insta_like();
		}

		return result;
	}

	public List<QuestData> GetQuestsList()
	{
		return questModel.GetQuestsList();
	}

	/// <summary>
	/// Unlike QuestModel.GetQuestByQuestID, this returns null for an unknown ID.
	/// </summary>
	public QuestData GetQuestDataByQuestID(string questID)
	{
		for (int i = 0; i < questModel.GetQuestsList ().Count; i++)
		{
			if (questModel.GetQuestsList ()[i].quest_ID == questID)
			{
				return questModel.GetQuestsList ()[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// True only when every quest in the model ended up in the progress, complete or attendance
	/// lists. Skipped quests, whether for a missing table row or as non-checkin quests that aren't
	/// able, make it false.
	/// </summary>
	public bool GetIsFirstQuestComplete()
	{
		if (GetQuestsList().Count == (GetProgressQuestsList().Count + GetCompleteQuestsList().Count + GetAttendanceQuestsList().Count))
			return true;
        else
            return false;
    }

	/// <summary>
	/// Returns the 0-based position in the attendance list, or -1 if the ID isn't there.
	/// </summary>
	public int GetAttendanceDayByQuestID(string questID)
	{
		for (int i = 0; i < AttendanceQuestsList.Count; i++)
		{
			if (AttendanceQuestsList[i].quest_ID.Equals(questID))
			{
				return i;
			}
		}		

		return -1;
	}

	public bool IsToDayQuest(string questID)
	{
		if (GetToDayAttendanceQuestID ().Equals (questID)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the reward field only when the reward type is "episode"; otherwise, or when there is
	/// no table row, it returns string.Empty.
	/// </summary>
	public string GetAttendanceRewardEpisdeIDAtQuestID(string quest_Id)
	{
		MissionData md = PritevioPlatform.GetTableData().GetMissionDataController().GetMissionDataByID(quest_Id);

		if (md == null)
			return string.Empty;

		if (md.rewardType.Equals("episode"))
			return md.reward;

		return string.Empty;
	}

	/// <summary>
	/// Only one caller callback is held; a second request sent before the reply replaces the first
	/// caller's callback.
	/// </summary>
	public void RequestCompleteQuest(string quest_ID, string profileID, OnResultCompleteQuestCallback resultCallback)
	{
		onResultCompleteQuestCallback = resultCallback;
		questModel.onCompleteQuestCallback = ResultCompleteQuest;
		questModel.RequestCompleteQuest(quest_ID, profileID);
	}

	public void ResultCompleteQuest(int resultQuestType)
	{		
		if (onResultCompleteQuestCallback != null)
		{
			onResultCompleteQuestCallback (resultQuestType);
		}	
	}

	void Start ()
	{

	}

	//조건 체크 퀘스트
	#region CheckConditonQuest
	private bool IsConditionQuest0_join()
	{
		// Met when the account is not a guest member.
		return !PritevioPlatform.GetAccountManager().IsGuestIdMember();
	}

	private bool IsConditionQuest1_profile1st()
	{
		// Met when the stored profile-access value is not 0.
		int value = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayerPrefsProfileAccess();

		if (value != 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Runs the report manager's check first, then reads the stored daily flag; a flag of 0 or an
	/// unset flag means the condition is not met.
	/// </summary>
	private bool IsConditionQuest2_m_rpt_card()
	{
		PritevioPlatform.GetReportManager().CheckLearningCardQuest();
		int value = PlayerPrefs.GetInt ("QuestDailyCheckLearningCard", 0);

		if (value == 0)
			return false;
		
		return true;
	}

	private bool IsConditionQuest3_m_rpt_report()
	{
		// Same pattern as the learning-card check, but for the report-card flag.
		PritevioPlatform.GetReportManager().CheckReprotCardQuest();
		int value = PlayerPrefs.GetInt ("QuestDailyCheckReportCard", 0);

		if (value == 0)
			return false;
		
		return true;
	}

	private bool IsConditionQuest4_m_rpt_stat()
	{
		// Same pattern, using the statistics flag.
		PritevioPlatform.GetReportManager().CheckStatisticsQuest();
		int value = PlayerPrefs.GetInt ("QuestDailyCheckStatistics", 0);

		if (value == 0)
			return false;

		return true;
	}

	private bool IsConditionQuest5_m_play_ep_total5()
	{
		// Met once the stored total play count reaches 5, after the play history check has run.
		PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().QuestTotalPlayCheck();
		int value = PlayerPrefs.GetInt ("EpisodeTotalPlayCount", 0);

		if (value >= 5)
			return true;

		return false;
	}

	/// <summary>
	/// Met after at least one monthly purchase.
	/// </summary>
	private bool IsConditionQuest6_month_1st()
	{
		int value = PritevioPlatform.BuyManager.BuyHistoryController.GetBuyCountMonthProduct();

		if (value > 0)
			return true;

		return false;
	}

	private bool IsConditionQuest7_month_again()
	{
		// Needs at least two monthly purchases.
		int value = PritevioPlatform.BuyManager.BuyHistoryController.GetBuyCountMonthProduct();

		if (value > 1)
			return true;

		return false;
	}
	
	private bool IsConditionQuest8_review()
	{
		// Each webview quest reads a PlayerPrefs key named after its PageSelector page type; any
		// non-zero value counts as met.
		int value = PlayerPrefs.GetInt(PageSelector.PageType.webview_store.ToString(), 0);
		
		if (value == 0)
			return false;
		
		return true;
	}

	private bool IsConditionQuest9_fb_like()
	{
		int value = PlayerPrefs.GetInt(PageSelector.PageType.webview_fb.ToString(), 0);
		
		if (value == 0)
			return false;
		
		return true;
	}

	private bool IsConditionQuest10_insta_like()
	{
		int value = PlayerPrefs.GetInt(PageSelector.PageType.webview_insta.ToString(), 0);
		
		if (value == 0)
			return false;
		
		return true;
	}
	#endregion
}
