/*
 * Shows the next-episode popup. ShowPopup stores the episode id, shows either the point button or
 * the play button, looks up the step, content and episode rows to fill the labels and thumbnail,
 * and starts a looping background spin. NextPlay starts the episode directly. PointPlay buys it
 * with points, and ResultFunc starts it when the purchase succeeds. ClosePopup loads the main
 * scene. Each of these three button handlers stops the tween first. On disable, the thumbnail
 * texture is destroyed and unused assets are unloaded.
 */
using UnityEngine;

public class PopupNextPlay : MonoBehaviour
{
    public GameObject bgObj;
    public UITexture texEpImg;
    public UISprite epTypeImg;
    public UILabel epTypeText;
    public UILabel epTitle;

    public GameObject pointButton;
    public GameObject playButton;

    string nextEpID;
    /// <summary>
    /// Resolved from nextEpID in ShowPopup and used by both play paths.
    /// </summary>
    string stepId;

    void OnDisable()
    {
        if (texEpImg.mainTexture == null)
        {
            // Skips the cleanup when no thumbnail texture was ever assigned.
            return;
        }

        DestroyImmediate(texEpImg.mainTexture);
        Resources.UnloadUnusedAssets();
    }

    public void ClosePopup()
    {
        iTween.Stop(bgObj);
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
        Application.LoadLevel("Obbevo_Main_Scene");
        gameObject.SetActive(false);
    }

    // playType 0 : free, 1 : point
    public void ShowPopup(string epId, bool bPointType)
    {
        nextEpID = epId;

        GASendLog.SendScreen("ep_nextep", epId);

        if (bPointType)
        {
            pointButton.SetActive(true);
            playButton.SetActive(false);
        }
        else
        {
        	pointButton.SetActive(false);
            playButton.SetActive(true);
        }

        stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(nextEpID);
        StepCellData stepData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(stepId);
        EpisodeData epData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(nextEpID);

        // step_Level must parse as an int and index inside arrLevelBox, or this line throws.
        int nLevel = int.Parse(stepData.step_Level);

        epTypeText.text = epData.ep_type;
        epTitle.text = epData.ep_title;
        // ep_type_value is zero-based here: 0 selects "icon_01" and 2 selects "icon_03".
        epTypeImg.spriteName = "icon_0" + (epData.ep_type_value + 1);
        epTypeImg.color = OBBEVOColor.arrLevelBox[nLevel];
        texEpImg.mainTexture = TextureConverter.ThumbNailImageSet(texEpImg, epData.ep_id);
        LoopAction();

        ObbevoSoundPlayer.PlaySoundEff("09_main_pritevio_03");
    }

    public void NextPlay()
    {
        iTween.Stop(bgObj);
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.nextep, nextEpID);
        gameObject.SetActive(false);
        PritevioPlatform.GetContentResourceController().EpisodePlay(stepId, nextEpID);
    }

    public void PointPlay()
    {
        iTween.Stop(bgObj);
        ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.nextep_heart, nextEpID);
        
		// If the payment check fails, nothing happens and the popup stays open with the spin
		// stopped.
		if( PritevioPlatform.BuyManager.BuyProductController.IsCorrectPaymentEpisode(nextEpID, "POINT") )
		{
			PritevioPlatform.BuyManager.BuyProductController.BuySingleEpisode(nextEpID, "POINT", "none", ResultFunc);            
        }
    }


    public void ResultFunc(ApiResultData aRd)
    {
        if (aRd.Success())
        {
            Debug.Log("ResultFunc next play");

            gameObject.SetActive(false);
            PritevioPlatform.GetContentResourceController().EpisodePlay(stepId, nextEpID);
            ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");
        }
    }

    void LoopAction()
    {
        if (bgObj == null)
        {
            return;
        }

        // iTween RotateBy amounts are whole turns, so this spins the background one full turn on z
        // every 4 seconds, looping linearly until iTween.Stop.
        iTween.RotateBy(bgObj, iTween.Hash("z", -1f, "time", 4.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
    }
}
