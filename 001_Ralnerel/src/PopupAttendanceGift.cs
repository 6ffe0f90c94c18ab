/*
 * Shows today's attendance gift, either points or an episode, with a pop-in animation and a
 * spinning background. ShowPopup looks up today's quest and its mission row, and closes instead of
 * showing when either is missing. The point button closes the popup, while the episode button
 * starts the reward episode when the reward type is episode. The close, point and episode actions
 * each stop the spin started in ResetView.
 */
using UnityEngine;
using TapjoyUnity;

public class PopupAttendanceGift : PopupComponent
{
    public UILabel labelTitle;
    
    public UILabel labelComment;

    public GameObject GiftPoint;

    public GameObject GiftEpisode;

    public UILabel labelPoint;

    public UITexture texEpImg;

    public GameObject heartPos;

    private MissionData mData;

    private bool isPoint;

    public GameObject bgObj;

    public GameObject actionObj;

    private QuestData questData;
    private int nday;

    void OnDisable()
    {
        // When the popup is disabled, destroys the episode thumbnail loaded in ResetView and
        // unloads unused assets; nothing happens when no texture was set.
        if (texEpImg.mainTexture == null)  return;

        DestroyImmediate(texEpImg.mainTexture);
        Resources.UnloadUnusedAssets();
    }

    public override void ShowPopup()
    {
        questData = PritevioPlatform.GetQuestsController().GetQuestDataByQuestID(PritevioPlatform.GetQuestsController().GetToDayAttendanceQuestID());

        if (questData == null)
        {
            ClosePopup();
            return;
        }
        
        mData = PritevioPlatform.GetTableData().GetMissionDataController().GetMissionDataByID(questData.quest_ID);
     
        // Stored as a 1-based day for the title; a day index of -1 gives 0 and closes the popup
        // below.
        nday = PritevioPlatform.GetQuestsController().GetAttendanceDayByQuestID(questData.quest_ID) + 1;

        if (questData == null || mData == null || nday == 0)
        {
            ClosePopup();
            return;
        }
        
        base.ShowPopup();
        
        GASendLog.SendScreen("checkin_giftinfo", string.Empty, string.Empty, string.Empty, PritevioPlatform.GetQuestsController().GetToDayAttendanceCount().ToString(), string.Empty, string.Empty, string.Empty);

        ResetView();
        
        PopupAnimationController.PopupAnimation(actionObj, 0f);

        PlatformUiCamera.Instance.SystemUICameraSetActive(true);
		ObbevoSoundPlayer.PlaySoundEff("29_gift_get");
    }

    public override void HidePopup()
    {
    }

    public override void ClosePopup()
    {
		base.ClosePopup();
        iTween.Stop(bgObj);
        
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
    }

    public void PlayEpisode()
    {
        iTween.Stop(bgObj);
		ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");
        if (mData.rewardType.Equals("episode"))
        {
            Linker.main.ForcingEpisode(mData.reward);
        }
        else
        {
            ClosePopup();
        }
    }

    public void GiveGiftPoint()
    {
        iTween.Stop(bgObj);
        
		ObbevoSoundPlayer.PlaySoundEff("29_gift_get");
        isPoint = true;
        // Calls the base close directly, so the override's button sound is not played.
        base.ClosePopup();
    }


    public void ResetView()
    {
        LoopAction();
        labelTitle.text = PritevioPlatform.GetLocalizeManager().ReturnId("Rwd_day_t");
        labelTitle.text = labelTitle.text.Replace("[p0]", nday.ToString());

        if (mData.rewardType.Equals("point"))
        {
            // int.Parse throws on a non-numeric reward; a reward of "15" picks the over-10
            // message, and "5" picks the under-10 one.
            if (int.Parse(mData.reward) >= 10)
                labelComment.text = PritevioPlatform.GetLocalizeManager().ReturnId("rwd_p_over10");
            else
                labelComment.text = PritevioPlatform.GetLocalizeManager().ReturnId("rwd_p_under10");

            GiftPoint.SetActive(true);
            GiftEpisode.SetActive(false);
            // The reward is shown with a plus prefix, for example "+15".
            labelPoint.text = "+" + mData.reward;
        }
        else
        {
            labelComment.text = PritevioPlatform.GetLocalizeManager().ReturnId("Rwd_msg_ep");

            GiftPoint.SetActive(false);
            GiftEpisode.SetActive(true);
            texEpImg.mainTexture = TextureConverter.ThumbNailImageSet(texEpImg, mData.reward);
        }
    }

    void LoopAction()
    {
        // Turns the background one full turn about z every 4 seconds, looping until iTween.Stop is
        // called on it.
        iTween.RotateBy(bgObj, iTween.Hash("z", -1f, "time", 4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
    }
}
