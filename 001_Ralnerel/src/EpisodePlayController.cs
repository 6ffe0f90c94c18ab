/*
 * Base for the download controller; it opens an episode scene once the content is ready.
 * EpisodeSceneOpen logs the play, records the episode as last played for recommendations, sets a
 * played flag in PlayerPrefs and counts an offline play. Then, if the tagged app manager object
 * was found, it switches that object to play mode, starts the stop watch, shows the in-game menu
 * and hands over the scene name. LoadPritevioAppManager must run first, because that second half
 * is skipped while the reference is null.
 */
using UnityEngine;
using System.Collections.Generic;


public class EpisodePlayController : MonoBehaviour
{
    public GameObject pritevioAppManger;
    protected bool checkPreview;
    protected string epId;
    protected string stepId;
    protected void LoadPritevioAppManager()
    {
        if (pritevioAppManger == null)
        {
            // Searched only when the Inspector left the field empty; FindWithTag returns null if
            // no object has the AppMgr tag.
            pritevioAppManger = GameObject.FindWithTag("AppMgr");
        }
    }
    void ShowEpisodeEffect()
    {
        // SendMessage calls SetChangeSceneMode by name on the app manager object's components,
        // passing the Play state as an int.
        pritevioAppManger.SendMessage("SetChangeSceneMode", (int)AppSceneState.Play);
    }

    protected virtual void EpisodePlay(string mEpId, string epSceneName) { }

    protected void EpisodeSceneOpen(string epSceneName)
    {
        GASendLog.SendScreen("ep_play", epSceneName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
        PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().AddLastPlayEpidAtRecommendData(SceneNameParserForActionLoginParameter(epSceneName));
        PlayerPrefs.SetInt("CHECK_PLAY_GAME", 1);
        Resources.UnloadUnusedAssets();

        PritevioPlatform.GetAppManager().GetLocalSessionController().AddOfflinePlayCount();

        if (pritevioAppManger != null)
        {
            ShowEpisodeEffect();

            Debug.Log("current func name , EpisodeSceneOpen ;;  checkPreview : " + checkPreview);
            checkPreview = false;//maintest 미리보기 기능 깨짐으로 미리보기는 넘어가도록세팅.
            if (checkPreview == true)
            {   //에피소드 프리뷰 플레이 로그 통신 코드.
                TapjoyLog.PageView("Preview Play Scene");
                TapjoyLog.EpisodePreviewPlay(this.epId);
            }
            else
            {   //에피소드 플레이 로그 통신 코드.
                TapjoyLog.PageView("Play Scene");
                TapjoyLog.EpisodeStart(this.epId);
                // The episode ID here comes from the scene name, e.g. episode_1s1 gives 1s1.
                PritevioPlatform.GetAppManager().SetEpId(SceneNameParserForActionLoginParameter(epSceneName));
                PritevioPlatform.GetAppManager().GetActionLogController().ActionLogEpisodeStart(null);
                PritevioPlatform.GetAppManager().SetCurrentAppSceneState(AppSceneState.End);
            }
            PritevioPlatform.GetStopWatchTimer().StartIntervalUpdate();
            PritevioPlatform.GetContentResourceController().iMenuObj.SetActive(true);
            pritevioAppManger.SendMessage("SetSceneName", epSceneName);

            EpisodeSceneChangeObserver.StartSession();
        }
    }

    protected GameObject GetPritevioAppManger()
    {
        return pritevioAppManger;
    }

    private string SceneNameParserForActionLoginParameter(string sceneName)
    {
        // Review scenes map back to epr IDs, e.g. review_e3_chapter0 drops review_e to give
        // 3_chapter0, is cut at the first underscore to 3, and returns epr3.
        if (sceneName.Contains("review_e"))
        {
            string tempEpId = sceneName.Replace("review_e", string.Empty);


            int substringIndex = tempEpId.IndexOf("_");
            tempEpId = tempEpId.Remove(substringIndex);

            return "epr" + tempEpId;
        }
        else
        {
            string tempEpId = sceneName;
            // Other names keep everything after the first underscore, e.g. episode_1s1 gives 1s1;
            // with no underscore IndexOf returns -1 and the whole name comes back.
            int substringIndex = tempEpId.IndexOf("_");
            return tempEpId.Substring(substringIndex + 1);
        }
    }




    string ParsingSceneName(string mSceneName)
    {
        string tempLoadSceneName = mSceneName;
        if (mSceneName.Contains("epr"))
        {
            string tempEpr = mSceneName.Replace("epr", string.Empty);
            tempLoadSceneName = "review_e" + tempEpr + "_chapter0";
        }
        else
        {
            tempLoadSceneName = "episode_" + tempLoadSceneName;
        }
        Debug.Log("loadSceneName : " + tempLoadSceneName);

        return tempLoadSceneName;

    }

}
