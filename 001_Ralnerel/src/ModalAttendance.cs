/*
 * Shows the attendance board, stamps today's check-in and then passes control to the next flow
 * step. ShowPopup runs ResetView, which fills the grid cells and asks the quests controller to
 * complete today's attendance quest, with ResultAttendanceQuest as the callback. On the success
 * result the stamp animation plays and a heart action is queued for closing; any other result
 * closes at once. ClosePopup plays the queued heart action and, when a mission was found, waits
 * half a second before DelayNextFlow closes the modal and advances to the web event popup and
 * quest flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TapjoyUnity;

public class ModalAttendance : PageModalComponent
{
    public UIGrid grid;
    /// <summary>
    /// Set only on a successful completion; when it is set, ClosePopup delays the next flow step.
    /// </summary>
    private MissionData toDayMission;
    private bool isShowHeart;
    private string toDayQuestID = string.Empty;
    public override void ShowPopup()
    {
        base.ShowPopup();        
        isShowHeart = false;

        // GA
        GASendLog.SendScreen("checkin_board", string.Empty, string.Empty, string.Empty, PritevioPlatform.GetQuestsController().GetToDayAttendanceCount().ToString(), string.Empty, string.Empty, string.Empty);

		ObbevoSoundPlayer.PlaySoundEff("06_event_popup");
        ResetView();
    }
    
    public override void HidePopup()
    {
        base.HidePopup();
    }

    public override void ClosePopup()
    {
        if (isShowHeart)
        {
            ShowHeartAction();
        }
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		PlatformUiCamera.Instance.SystemUICameraSetActive (false);
        
        if (toDayMission != null)
            Invoke("DelayNextFlow", 0.5f);
        else
            DelayNextFlow();
    }

    void DelayNextFlow()
    {
        base.ClosePopup();
        PritevioPlatform.GetFlowController().NextFlow(FlowName.webEventPopupAndQuest);
    }

    public void ResetView()
    {
        int gridChild = grid.GetChildList().Count;
        List<QuestData> questList = PritevioPlatform.GetQuestsController().GetAttendanceQuestsList();

        for (int i = 0; i < gridChild; i++)
        {
            // Cell i shows attendance quest i, so the quest list must hold at least as many
            // entries as the grid has cells.
            grid.GetChild(i).GetComponent<AttendanceView>().ResetView(questList[i].quest_ID);
        }

        //GiveGiftCheck
        toDayQuestID = PritevioPlatform.GetQuestsController().GetToDayAttendanceQuestID();
        int day = PritevioPlatform.GetQuestsController().GetAttendanceDayByQuestID(toDayQuestID);

        // With 7 cells, a day index of 6 or more puts today's quest in the last cell, so later
        // days keep showing in the final slot.
        bool isAttendo = day >= gridChild - 1;

        if (isAttendo)
        {
            grid.GetChild(gridChild - 1).GetComponent<AttendanceView>().ResetView(toDayQuestID);
        }

        PritevioPlatform.GetQuestsController().RequestCompleteQuest(toDayQuestID, PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), ResultAttendanceQuest);       
    }

    public void ResultAttendanceQuest(int resultQuestType)
    {
        if (resultQuestType == (int)QuestsController.ResultStateCompleteQuest.QUEST_ALERDY_COMPLETE)
        {
            toDayMission = PritevioPlatform.GetTableData().GetMissionDataController().GetMissionDataByID(toDayQuestID);
            isShowHeart = true;
            StartCoroutine("StampActionCoroutine");
        }
        else
        {

            ClosePopup();
        }
    }


    IEnumerator StampActionCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < grid.GetChildList().Count; i++)
        {
            grid.GetChild(i).GetComponent<AttendanceView>().ShowStampAction();
        }
    }

    public void ShowHeartAction()
    {
        for (int i = 0; i < grid.GetChildList().Count; i++)
        {
            grid.GetChild(i).GetComponent<AttendanceView>().ShowHeartAction();
        }
    }

    void Start()
    {
    }
}
