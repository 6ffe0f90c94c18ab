/*
 * Runs the download screen. StartDownload stores the step and episode ids, starts a rotating tip
 * and a looping puzzle animation, and after one second subscribes ShowProgress to the content
 * controller's progress event and requests the episode download. Progress fills the bar and label,
 * and reaching 1.0 stops the tip and puzzle loops a second later. The puzzle cycles through
 * ResetPuzzle, MovePuzzle and EndPuzzle, and each round draws a fresh character image.
 * CancelDownload, OnDisable and OnDestroy each unsubscribe from the event and stop the coroutines
 * by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownLoadAndroid : MonoBehaviour {

	public UIProgressBar pBar;
    public UILabel labelRate;
	public LocalizeIdToText labelTip;

	public string[] strTipTextKeyArray;

	public UITexture texCharacter;

	public string[] strCharImgNameArray;

	public GameObject[] puzzleArray;
	public GameObject[] puzzlePosArray;
	public GameObject particleCamera;
	public GameObject objParticle;

	/// <summary>
	/// Start positions of the puzzle pieces, captured in Awake by index. ResetPuzzle and the end of
	/// MovePuzzle send each piece back to the entry with its index, so there must be one entry per
	/// element of puzzleArray.
	/// </summary>
	public List<Vector3> puzzleOriPosArray = new List<Vector3>();

	public float fMoveTime = 0.5f;
	public float fMoveGapTime = 0.5f;
	public float fShowCompleteTime = 1.0f;

	public string strEaseType = "linear";


	private bool isPreview;
	private string strStepID = string.Empty;
	private string strEpisodeID = string.Empty;

	/// <summary>
	/// Shuffle bag of tip keys. Each shown key is removed, and the bag is refilled from
	/// strTipTextKeyArray only once it is empty, so every key is shown once per pass.
	/// </summary>
	private List<string> TipRandomArray = new List<string>();
	private int nTipIndex;

	/// <summary>
	/// Shuffle bag of character image names, drawn and refilled the same way as the tip bag.
	/// </summary>
	private List<string> CharRandomArray = new List<string>();
	private int nCharIndex;
	//////////////////////////////////////////////////////////////////////////

	// Front
	public void ShowPopup()
	{
		particleCamera.SetActive(false);
	}

	// Last Class
	public void ClosePopup()
	{
        if (this.particleCamera != null)
        {
            this.particleCamera.SetActive(false);
        }
	}

	//////////////////////////////////////////////////////////////////////////

	public void StartDownload(string strID, string strEpID, bool bPreview)
	{
		this.strStepID = strID;
		this.strEpisodeID = strEpID;
		this.isPreview = bPreview;
        // Coroutines are started by name because StopCoroutine(string), used in the stop paths
        // below, only stops coroutines that were started with a string.
        StartCoroutine("ChangeTipText");
        ResetPuzzle();

		pBar.value = 0f;
		labelRate.text = 0 + "%";

        StartCoroutine("DownLoadStart");
	}

	// 팁 문구 변경
	private IEnumerator ChangeTipText()
	{
		while(true)
		{
			// The refill needs at least one key in strTipTextKeyArray for the random pick below to
			// have anything to index.
			if(TipRandomArray.Count <= 0)
			{
				TipRandomArray.Clear();
				TipRandomArray.AddRange(this.strTipTextKeyArray);
			}

			int ranNum = Random.Range(0, TipRandomArray.Count);
			labelTip.stringId = TipRandomArray[ranNum];
			// Deactivating and then reactivating the label fires its disable and enable callbacks
			// after the new stringId has been set.
			labelTip.gameObject.SetActive(false);
			labelTip.gameObject.SetActive(true);
			TipRandomArray.RemoveAt(ranNum);

			yield return new WaitForSeconds(6);
		}
	}

	public void ResetPuzzle()
	{
		// iTween.Stop cancels any tween still moving the piece before it is snapped back, so a
		// MoveTo left over from an earlier round does not pull it away again.
		for (int index = 0; index < puzzleArray.Length; ++index)
		{
			iTween.Stop(puzzleArray[index]);
			puzzleArray[index].transform.position = puzzleOriPosArray[index];
		}

		if(CharRandomArray.Count <= 0)
		{
			CharRandomArray.Clear();
			CharRandomArray.AddRange(this.strCharImgNameArray);
		}

		int ranNum = Random.Range(0, CharRandomArray.Count);
		// Loads from the Resources path DownLoad/ followed by the drawn name. The as cast leaves
		// mainTexture null if no Texture2D is found there.
		texCharacter.mainTexture = Resources.Load("DownLoad/" + CharRandomArray[ranNum]) as Texture2D;
		CharRandomArray.RemoveAt(ranNum);
		// Every reset starts a new round, and EndPuzzle calls ResetPuzzle, so the animation keeps
		// looping until MovePuzzle is stopped.
		StartPuzzle();
	}

	public void StartPuzzle()
	{
		StartCoroutine("MovePuzzle");
	}

	IEnumerator MovePuzzle()
	{
		// Both copies lose the same random index on each pass, which keeps piece i paired with
		// target i. For example, with three pieces and picks 1, 0, 0, pieces 1, 0 and 2 move to
		// targets 1, 0 and 2.
		List<GameObject> puzzleList = new List<GameObject>();
		puzzleList.AddRange(puzzleArray);

		List<GameObject> puzzlePosList = new List<GameObject>();
		puzzlePosList.AddRange(puzzlePosArray);

		yield return new WaitForSeconds(1f);
		
		while (puzzleList.Count > 0)
		{
			int randNum = Random.Range(0, puzzleList.Count);

			iTween.MoveTo(puzzleList[randNum], iTween.Hash("position", puzzlePosList[randNum].transform.position, "time", fMoveTime, "easetype", strEaseType)); 
			
			puzzlePosList.RemoveAt(randNum);
			puzzleList.RemoveAt(randNum);
			
			yield return new WaitForSeconds(fMoveGapTime);
		}

		// After the last piece starts moving, the particle camera is shown and a copy of the
		// particle template is spawned at the template's place under the same parent. The camera
		// is hidden again after fShowCompleteTime.
		particleCamera.SetActive(true);
		GameObject prefabParticle = Instantiate(objParticle) as GameObject;
		prefabParticle.transform.parent = objParticle.transform.parent;
		prefabParticle.transform.position = objParticle.transform.position;
		prefabParticle.transform.rotation = objParticle.transform.rotation;
		prefabParticle.SetActive(true);
		yield return new WaitForSeconds(fShowCompleteTime);
		particleCamera.SetActive(false);

		// The pieces tween back to their saved positions, and the next round begins after another
		// fShowCompleteTime.
		for (int index = 0; index < puzzleArray.Length; ++index)
		{
			iTween.MoveTo(puzzleArray[index], iTween.Hash("position", puzzleOriPosArray[index], "time", fMoveTime, "easetype", strEaseType));
		}

		yield return new WaitForSeconds(fShowCompleteTime);
		EndPuzzle();
	}

	public void EndPuzzle()
	{
		ResetPuzzle();
	}

    /// <summary>
    /// The one-second wait delays both the event subscription and the download request. If
    /// CancelDownload stops this coroutine during that second, neither happens.
    /// </summary>
    IEnumerator DownLoadStart()
    {
        yield return new WaitForSeconds(1);
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent +=new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);
		PritevioPlatform.GetContentResourceController().EpisodeDownLoad(strStepID,strEpisodeID);
	}

    IEnumerator DownLoadComplete()
    {
        yield return new WaitForSeconds(1);
        StopCoroutine("ChangeTipText");
        StopCoroutine("MovePuzzle");
    }

    public void CancelDownload()
    {
		// Removing a newly created delegate still works, because delegates for the same method on
		// the same instance compare equal.
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent -= new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);

        StopCoroutine("ChangeTipText");
        StopCoroutine("MovePuzzle");
        StopCoroutine("DownLoadStart");
 		ClosePopup();
	}

	/// <summary>
	/// fRate is a fraction from 0 to 1. The percentage is truncated, so 0.456 shows 45%.
	/// </summary>
	public void ShowProgress(float fRate) 
	{
		pBar.value = fRate;
            labelRate.text = (int)(fRate * 100.0f) + "%";

        // At 1.0 or above, the bar and label keep their last values and DownLoadComplete ends the
        // tip and puzzle loops after one second.
        if (fRate >= 1.0f)
        {
            StartCoroutine("DownLoadComplete");
        }
	}
		
	//////////////////////////////////////////////////////////////////////////

	void Awake()
	{
		TapjoyLog.PageView("Download-Android");
		puzzleOriPosArray.Clear();

		// The positions are recorded when the component wakes, before any StartDownload can call
		// ResetPuzzle.
		for (int i = 0; i < puzzleArray.Length; ++i)
		{
			puzzleOriPosArray.Add(puzzleArray[i].transform.position);
		}
	}
	
    void OnDestroy()
    {
        ClosePopup();
        PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent -=new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);
        StopCoroutine("ChangeTipText");
        StopCoroutine("MovePuzzle");
        StopCoroutine("DownLoadStart");
        StopCoroutine("DownLoadComplete");
    }

    /// <summary>
    /// A disabled screen stops receiving progress and its loops end. Re-enabling does not resume
    /// them without another StartDownload.
    /// </summary>
    void OnDisable()
    {
        PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent -=new EpisodeDownloadController.DelegateDownLoadProgress(ShowProgress);
        StopCoroutine("ChangeTipText");
        StopCoroutine("MovePuzzle");
        StopCoroutine("DownLoadStart");
        StopCoroutine("DownLoadComplete");
    }

	void Start()
	{
	}
}
