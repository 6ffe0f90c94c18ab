/*
 * Lists missions with the player's point total and remaining chance points, and collects mission
 * rewards with a counting animation. Tapping a card's reward saves both totals, asks the quests
 * controller to complete the quest and, on the success result, plays the card's heart action and
 * starts MyHeartPointEffect from the saved values. Tapping a card's link opens the page named in
 * the mission table and refreshes the list.
 */
using UnityEngine;
using System.Collections;
using TapjoyUnity;
public class ModalMission : PageModalComponent
{
    public UIScrollView missionScrollview;

    GameObject targetMissionCompleteObj;

    public UILabel currentMyPoint;
    public UILabel chancePoint;

    /// <summary>
    /// Starting values captured just before a reward request; MyHeartPointEffect counts them toward
    /// the new totals.
    /// </summary>
    public int startMyPoint;
    public int startChancePoint;

    public override void ShowPopup()
    {
        base.ShowPopup();
        RefreshView();

        // GA
        GASendLog.SendScreen("shop_heartongoing", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		ObbevoSoundPlayer.PlaySoundEff("30_modal_open");
    }

    public override void HidePopup()
    {
        base.HidePopup();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff("31_Modal_close");
    }

    public void RefreshView()
    {
        currentMyPoint.text = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint().ToString();
        chancePoint.text = PritevioPlatform.GetQuestsController().sumChancePoint.ToString();

        missionScrollview.GetComponent<MissionScrollViewController>().RefreshView();
    }

    public void InputClickGivePoint(GameObject obj)
    {
		ObbevoSoundPlayer.PlaySoundEff("28_point_get");
        MissionCard mCard = obj.GetComponent<MissionCard>();

        // Kept for ResultQuestPoint, which receives only a result code.
        targetMissionCompleteObj = obj;
        startMyPoint = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint();
        startChancePoint = PritevioPlatform.GetQuestsController().sumChancePoint;

        // 퀘스트 포인트 지급
        PritevioPlatform.GetQuestsController().RequestCompleteQuest(mCard.questData.quest_ID, PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), ResultQuestPoint);
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.completed_collect, string.Empty, string.Empty, string.Empty, string.Empty, mCard.questData.quest_ID, string.Empty);        
    }

    public void ResultQuestPoint(int resultQuestType)
    {
        if (resultQuestType == (int)QuestsController.ResultStateCompleteQuest.QUEST_ALERDY_COMPLETE)
        {
            targetMissionCompleteObj.GetComponent<MissionCard>().HeartAction();

            int m_Point;

            // On a non-numeric reward TryParse leaves m_Point at 0.
            int.TryParse(targetMissionCompleteObj.GetComponent<MissionCard>().mData.reward, out m_Point);

            StartCoroutine(MyHeartPointEffect(m_Point));
        }
        else
        {
        }
    }

    public void InputClickPageLink(GameObject obj)
    {
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        MissionCard _mCard = obj.GetComponent<MissionCard>();

        MissionData _mData = PritevioPlatform.GetTableData().GetMissionDataController().GetMissionDataByID(_mCard.questData.quest_ID);

        // A mission missing from the table does nothing, not even the log event.
        if (_mData == null)
            return;

        if (_mData.link != null && _mData.link.Length > 0)
        {
            PritevioPlatform.GetPageSelector().GotoPage(_mData.link, _mData.linkParam);
        }

        // GA
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.ongoing_collect, string.Empty, string.Empty, string.Empty, string.Empty, _mCard.questData.quest_ID, string.Empty);        
        RefreshView();
    }

    IEnumerator MyHeartPointEffect(int missionPoint)
    {
        // Read after the server completion, so this is the target total; counting starts from the
        // value saved in startMyPoint.
        int resultPoint = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint();

        int chanceResultPoint = startChancePoint - missionPoint;
        // One tick per reward point spreads the count over about a second: a reward of 20 gives
        // 0.05-second ticks.
        float waitTime = (1f / missionPoint);
        float time = Time.fixedTime + 1f;

        // Example: start 100, target 120, chance 50, reward 20 gives twenty ticks ending at 120
        // and 30. If the target is not above the start, the loop does not run.
        while (startMyPoint < resultPoint)
        {
            yield return new WaitForSeconds(waitTime);
            startMyPoint++;
            startChancePoint--;
            currentMyPoint.text = startMyPoint.ToString();
            chancePoint.text = startChancePoint.ToString();

            // Once a second has passed since the start, both labels jump to their final values,
            // and this also ends the loop.
            if (Time.fixedTime >= time)
            {
                startMyPoint = resultPoint;
                startChancePoint = chanceResultPoint;

                currentMyPoint.text = startMyPoint.ToString();
                chancePoint.text = startChancePoint.ToString();

                yield return null;
            }
        }
    }
}
