/*
 * Keeps state for the episode download and play screens on top of the download logic it inherits.
 * SetupDownLoadScene stores which step and episode to fetch and whether it is a preview, then
 * loads the download scene, where the stored values are read back through the getters. EpisodePlay
 * and EpisodeDownload both reset the inherited download fields and start the same asset bundle
 * download. They differ only in the system state string, "Play" or "DownLoad", which the download
 * coroutine reads to decide whether an already cached bundle opens its scene.
 */
using UnityEngine;

/// <summary>
/// 다운로드 화면 관련 컨트롤러
/// </summary>
public class ContentResourceController : EpisodeDownloadController
{
    public string systemState;
    public GameObject iMenuObj;

    //다운로드되는 step의 정보를 기록.
    public string downLoadStepId;
    public string downLoadEpisodeId;
    public bool downLoadScenePreview;

    MyDownLoadContent myDownLoadContent;
    StepCellData stepCellData;

    //컷씬 관련.
    CutSceneManager cutSceneManager;

    void Start()
    {
        // Download fields are reset first so a new instance starts with no leftover request or
        // cancel flag.
        SetupDownLoadMemberValue();

        LoadPritevioAppManager();
        SetSystemState(string.Empty);
        this.checkPreview = false;
        this.downLoadScenePreview = false;

        stepCellData = null;
        myDownLoadContent = GetComponentInChildren<MyDownLoadContent>();

        cutSceneManager = GetComponentInChildren<CutSceneManager>();

    }

    public CutSceneManager GetCutSceneManager()
    {
        return cutSceneManager;
    }

    public void SetPreviewValue(bool bValue)
    {
        this.checkPreview = bValue;
    }

    //다운로드 관련 데이터를 기록.
    //패치를 위해 stepData를 가지고 있음.
    public void SetupDownLoadScene(string stepId, string episodeId, bool bPreview, StepCellData mStepCellData)
    {
        this.stepCellData = mStepCellData;

        this.downLoadStepId = stepId;
        this.downLoadEpisodeId = episodeId;
        this.downLoadScenePreview = bPreview;

        // The step, episode and preview values must already be set here, because the download
        // scene is loaded straight away.
        LoadDownLoadScene();
    }

    public MyDownLoadContent GetMyDownLoadContent()
    {
        return this.myDownLoadContent;
    }
    public StepCellData GetDownLoadStepCellData()
    {
        return this.stepCellData;
    }
    /// <summary>
    /// 현재 다운로드된 에피소드 스텝. 
    /// </summary>
    /// <returns></returns>
    public string GetDownLoadStepId()
    {
        return this.downLoadStepId;
    }
    //현재 다운로드된 에피소드.
    public string GetDownLoadEpisodeId()
    {
        return this.downLoadEpisodeId;
    }

    public bool GetDownLoadPreviewCheck()
    {
        return this.downLoadScenePreview;
    }

    /// <summary>
    /// Clears the step, episode and preview values but leaves stepCellData and the system state as
    /// they are.
    /// </summary>
    public void InitializeDownLoadSceneSetting()
    {
        this.downLoadStepId = string.Empty;
        this.downLoadEpisodeId = string.Empty;
        this.downLoadScenePreview = false;
    }

    void LoadDownLoadScene()
    {
        Application.LoadLevel("OBBEVO_DownLoadScene");
    }

    /// <summary>
    /// 메뉴는 view에서 처리. 
    /// ContentResourceController에서는 게임 컨텐츠의 상태 메세지만 담당
    /// </summary>
    public void EpisodePlay(string mStepId, string epSceneName)
    {

        Debug.Log("ContentResourceController ,  EpisodePlay : " + mStepId + " // " + epSceneName);

        SetupDownLoadMemberValue();

        // The state is set before the download starts because DownloadAndCache reads it to decide
        // whether a cached bundle opens the episode scene.
        SetSystemState("Play");

        DownLoadAssetBundle(mStepId, epSceneName);
    }

    public void EpisodeDownLoad(string mStepId, string epSceneName)
    {
        SetupDownLoadMemberValue();
        // In "DownLoad" state an already cached bundle is only loaded and no scene opens; a fresh
        // download still opens the scene when it completes.
        SetSystemState("DownLoad");

        DownLoadAssetBundle(mStepId, epSceneName);
    }

    public string GetSystemState()
    {
        return this.systemState;
    }

    void SetSystemState(string pSystemState)
    {
        this.systemState = pSystemState;
    }
}
