/*
 * Draws one day cell of the attendance calendar for a quest ID. RefreshView looks up the quest's
 * state and its mission table row, shows the day number and either a heart-point reward or an
 * episode thumbnail, and marks the cell as checked or stamped. For today's completed quest,
 * ShowStampAction plays a stamp that scales in and fades in, then EndStampAction plays a sound. A
 * coroutine then shakes the cell and, a second later, opens the attendance gift popup.
 * ShowHeartAction separately starts the heart reward animation. ResetView or RefreshView must run
 * first, because both actions use the questData and mData it caches.
 */
using System;
using System.Collections;
using UnityEngine;

public class AttendanceView : MonoBehaviour
{
    public UILabel labelDay;
    public UISprite attendanceBox;
    public GameObject stampBox;
    public UISprite stamp;
    public GameObject heartobj;
    public GameObject epObj;
    public UILabel labelPoint;
    public UITexture texEpImg;
    public UISprite checkBox;
    public GameObject checkIcon;

    [HideInInspector]
    public string questID = string.Empty;

    /// <summary>
    /// Cached by RefreshView; it is null when the quest ID isn't in the loaded quest list.
    /// </summary>
    public QuestData questData { get; set; }

    private MissionData mData;
    /// <summary>
    /// Running time for the stamp fade; it is reset to 0 each time the stamp animation starts.
    /// </summary>
    private float alphaRate = 0;
    /// <summary>
    /// Length of the stamp scale-in in seconds, and also the divisor that turns elapsed time into
    /// alpha.
    /// </summary>
    private float actionTime = 0.5f;

    /// <summary>
    /// Destroys the thumbnail texture that RefreshView assigned for an episode reward; point-reward
    /// cells have no texture and skip this.
    /// </summary>
    void OnDisable()
    {
        if (texEpImg.mainTexture == null)
            return;

        DestroyImmediate(texEpImg.mainTexture);
    }

    public void ResetView(string quest_ID)
    {
        questID = quest_ID;
        RefreshView();
    }

    public void RefreshView()
    {
        questData = PritevioPlatform.GetQuestsController().GetQuestDataByQuestID(questID);
        if (questData == null)
            return;
        mData = PritevioPlatform.GetTableData().GetMissionDataController().GetMissionDataByID(questData.quest_ID);
        if (questData == null || mData == null)
            return;

        // The day is 1-based: the quest's index in the attendance list plus one. The first
        // attendance quest shows day 1; a quest missing from the list gives -1 + 1 = 0.
        int day = PritevioPlatform.GetQuestsController().GetAttendanceDayByQuestID(mData.quest_ID) + 1;
        int maxDayCount = PritevioPlatform.GetQuestsController().GetAttendanceQuestsList().Count;
        ModalAttendance ma = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_ModalAttendance") as ModalAttendance;
        // Loads the localized template, then replaces its [p0] placeholder with the day number.
        labelDay.text = PritevioPlatform.GetLocalizeManager().ReturnId("Day_v_1");
        labelDay.text = labelDay.text.Replace("[p0]", day.ToString());

        // Only the exact reward type "point" shows the heart and the amount; every other type is
        // shown as an episode reward with its icon thumbnail.
        if (mData.rewardType.Equals("point"))
        {
            heartobj.SetActive(true);
            epObj.SetActive(false);
            labelPoint.text = "+" + mData.reward;
        }
        else
        {
            heartobj.SetActive(false);
            epObj.SetActive(true);
            texEpImg.mainTexture = TextureConverter.ThumbNailImageSet(texEpImg, mData.iconCode);
        }

        // Resets the cell to its plain look before applying state, since a refresh could otherwise
        // keep the marks from an earlier state.
        checkBox.color = OBBEVOColor.white;
        stampBox.SetActive(false);
        stamp.gameObject.SetActive(false);
        checkIcon.SetActive(false);

        // Completed quests that are not able (earlier days) get the check and the stamp. The able
        // completed quest gets the highlighted background and the check but no stamp;
        // RefreshQuestList marks this one as today's attendance quest. Its stamp is left for
        // ShowStampAction.
        if (!questData.isAble)
        {
            if (questData.isComplete)
            {
                checkIcon.SetActive(true);
                stampBox.SetActive(true);
                stamp.gameObject.SetActive(true);
            }
        }
        else
        {
            if (questData.isComplete)
            {
                attendanceBox.spriteName = "img_popup03";
                checkIcon.SetActive(true);
                checkBox.color = OBBEVOColor.arrPopupBG[1];
            }
        }
    }

    public void ShowStampAction()
    {
        if (questData == null)
            return;

        // Only today's completed quest animates. The stamp scales from 3x its size down to normal
        // over actionTime. iTween calls ChangeAlpa by name on each update and EndStampAction when
        // done.
        if (PritevioPlatform.GetQuestsController().IsToDayQuest(questData.quest_ID) && questData.isComplete)
        {
            stampBox.SetActive(true);
            stamp.gameObject.SetActive(true);
            alphaRate = 0;
            iTween.ScaleFrom(stamp.gameObject, iTween.Hash(
                "scale", this.stamp.transform.localScale * 3,
                "time", actionTime,
                "easetype", iTween.EaseType.easeInCubic,
                "oncomplete", "EndStampAction",
                "oncompletetarget", this.gameObject,
                "onupdate", "ChangeAlpa",
                "onupdatetarget", this.gameObject
                ));
        }
    }

    /// <summary>
    /// Fade-in: with actionTime 0.5, after 0.25 s of frames alpha is 0.5. Values above 1 are
    /// skipped, so the sprite keeps the last alpha it was given.
    /// </summary>
    void ChangeAlpa()
    {
        alphaRate += Time.deltaTime;
        float alpha = alphaRate / actionTime;

        if (alpha <= 1.0f)
            stamp.gameObject.GetComponent<UISprite>().alpha = alpha;
    }

    void EndStampAction()
    {
        ObbevoSoundPlayer.PlaySoundEff("08_pritevio_boots_sound");
        StartCoroutine("PopupAttendanceGift");
    }

    /// <summary>
    /// Shakes the cell for 0.3 s, waits one second, then asks the popup manager to show the gift
    /// popup.
    /// </summary>
    IEnumerator PopupAttendanceGift()
    {
        iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0.01f), "time", 0.3f));

        yield return new WaitForSeconds(1.0f);

        PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_AttendanceGift");
    }

    /// <summary>
    /// Runs only for today's completed quest with a point reward. The reward string is parsed as
    /// the heart count, so a non-numeric reward throws FormatException.
    /// </summary>
    public void ShowHeartAction()
    {
        if (questData == null || mData == null)
            return;

        if (PritevioPlatform.GetQuestsController().IsToDayQuest(questData.quest_ID) && questData.isComplete && mData.rewardType.Equals("point"))
        {
            Linker.heartAction.GiftHeartAction(stamp.gameObject, int.Parse(mData.reward));
        }
    }

    void Start()
    {

    }
}
