/*
 * Button handlers that forward play, download and delete requests for one episode, identified by
 * epID and epNameStr, to the content resource controller. At Start it subscribes ShowProgress to
 * the controller's progress event, so each reported value is written into progressLable.
 */
using UnityEngine;

public class TestPlatformPlayButton : MonoBehaviour {

	public string epNameStr;
	public string epID;

	//cache
	public UILabel progressLable;
	// Use this for initialization
	void Start () {
        Debug.Log("EpisodeDownloadController Start");	
		ProgressValue();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy () {
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent -= new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);
	}

    //에피소드플레이
	public void OnPlayButton () {
		PritevioPlatform.GetContentResourceController().EpisodePlay(epID, epNameStr);
	}

    //에피소드다운로드삭제
	public void OnDownloadDeleteButton () {		
		PritevioPlatform.GetContentResourceController().DeleteEpisodeResource(epID);
	}
	
    //에피소드다운로드
	public void OnDownloadButton () {
		PritevioPlatform.GetContentResourceController().EpisodeDownLoad(epID, epNameStr);
	}

	public void ProgressValue()
	{
        //델리게이트 함수 연동
        PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent += new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);
	}

    //프로그레스바 값 받아오기
	public void ShowProgress(float pProgress)
	{
		// Each progress value replaces the label text with the raw float, unformatted.
		progressLable.text = pProgress.ToString();
	}
}
