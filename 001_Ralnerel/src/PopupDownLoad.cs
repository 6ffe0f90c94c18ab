/*
 * Runs an episode download screen. StartDownload resets the progress bar and starts a rotating
 * tip, a looping puzzle animation and, one second later, the download itself, whose progress
 * events drive the bar and the percentage label. In the puzzle loop, MovePuzzle flies the pieces
 * to their slots, shows a particle burst and sends them back, then EndPuzzle calls ResetPuzzle,
 * which picks a new character image and starts MovePuzzle again. Tips and images each come from a
 * bag that empties before it refills. Coroutines are started by name so that completion, cancel,
 * disable and destroy can stop them by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupDownLoad : PopupComponent
{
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
	
	public float fMoveTime = 0.5f;
	public float fMoveGapTime = 0.5f;
	public float fShowCompleteTime = 1f;
	public string strEaseType = "linear";
	
	private bool isPreview;
	
	private string strStepID = string.Empty;
	private string strEpisodeID = string.Empty;
	
	private List<string> TipRandomArray = new List<string>();
	private List<string> CharRandomArray = new List<string>();
	/// <summary>
	/// Filled in Awake from the pieces' starting positions. It is indexed in parallel with
	/// puzzleArray.
	/// </summary>
	public List<Vector3> puzzleOriPosArray = new List<Vector3>();
	
	public override void ShowPopup ()
	{
		base.ShowPopup();
		particleCamera.SetActive(false);
	}
	
	public override void HidePopup ()
	{

	}
	
	public override void ClosePopup ()
	{
		base.ClosePopup();
		if(particleCamera != null)
			particleCamera.SetActive(false);
	}
	
	public void StartDownload(string strID, string strEpID, bool bPreview)
	{
		strStepID = strID;
		strEpisodeID = strEpID;
		isPreview = bPreview;

		StartCoroutine("ChangeTipText");

		ResetPuzzle();

		pBar.value = 0;
		labelRate.text = 0 + "%";

		StartCoroutine("DownLoadStart");
	}
	
	private IEnumerator ChangeTipText()
	{
		while(true)
		{
			// Each key is drawn once and removed, so no tip repeats until every tip has shown.
			// Then the list refills.
			if(TipRandomArray.Count <= 0)
			{
				TipRandomArray.Clear();
				TipRandomArray.AddRange(strTipTextKeyArray);
			}
			
			int ranNum = Random.Range(0, TipRandomArray.Count);
			labelTip.stringId = TipRandomArray[ranNum];
			// Turning the object off and on fires its OnEnable again with the new stringId.
			labelTip.gameObject.SetActive(false);
			labelTip.gameObject.SetActive(true);
			TipRandomArray.RemoveAt(ranNum);
			
			yield return new WaitForSeconds(4);
		}
	}
	
	public void ResetPuzzle()
	{
		for(int i = 0; i < puzzleArray.Length; i++)
		{
			iTween.Stop(puzzleArray[i]);
			puzzleArray[i].transform.position = puzzleOriPosArray[i];
		}
		
		// Uses the same draw-and-remove bag as the tips, here for character textures loaded from
		// Resources under DownLoad/.
		if(CharRandomArray.Count <= 0)
		{
			CharRandomArray.Clear();
			CharRandomArray.AddRange(strCharImgNameArray);
		}

		int ranNum = Random.Range(0, CharRandomArray.Count);
		texCharacter.mainTexture = Resources.Load("DownLoad/" + CharRandomArray[ranNum]) as Texture2D;

		CharRandomArray.RemoveAt(ranNum);

		StartPuzzle();
	}
	
	public void StartPuzzle()
	{
		StartCoroutine("MovePuzzle");
	}
	
	private IEnumerator MovePuzzle()
	{
		List<GameObject> puzzleList = new List<GameObject>();
		puzzleList.AddRange(puzzleArray);
		
		List<GameObject> puzzlePosList = new List<GameObject>();
		puzzlePosList.AddRange(puzzlePosArray);
		
		yield return new WaitForSeconds(1);

		// Pieces and slots are removed at the same index, so piece k always lands on slot k and
		// only the order is random. With 4 pieces and fMoveGapTime 0.5, the burst starts about 1 +
		// 4 × 0.5 = 3 seconds in.
		while(puzzleList.Count > 0)
		{
			int randNum = Random.Range(0, puzzleList.Count);
			iTween.MoveTo(puzzleList[randNum], iTween.Hash("position", puzzlePosList[randNum].transform.position, "time", fMoveTime, "easetype", strEaseType));
			puzzlePosList.RemoveAt(randNum);
			puzzleList.RemoveAt(randNum);
			
			yield return new WaitForSeconds(fMoveGapTime);
		}
		
		particleCamera.SetActive(true);
		
		// Clones the particle template under the same parent and pose, so the burst can play again
		// on every loop.
		GameObject obj = Instantiate(objParticle) as GameObject;
		obj.transform.parent = objParticle.transform.parent;
		obj.transform.position = objParticle.transform.position;
		obj.transform.rotation = objParticle.transform.rotation;
		obj.SetActive(true);
		
		yield return new WaitForSeconds(fShowCompleteTime);
		
		particleCamera.SetActive(false);
		
		for(int i = 0; i < puzzleArray.Length; i ++)
		{
			iTween.MoveTo(puzzleArray[i], iTween.Hash("position", puzzleOriPosArray[i], "time", fMoveTime, "easetype", strEaseType));
		}
		
		yield return new WaitForSeconds(fShowCompleteTime);
		
		// Goes back through ResetPuzzle, so the animation repeats until MovePuzzle is stopped.
		EndPuzzle();
	}


	public void EndPuzzle()
	{

		ResetPuzzle();
	}
	
	private IEnumerator DownLoadStart()
	{
		yield return new WaitForSeconds(1.0f);
		// Subscribing before EpisodeDownLoad is called keeps early progress events from being
		// missed.
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent += ShowProgress;
		PritevioPlatform.GetContentResourceController().EpisodeDownLoad(strStepID, strEpisodeID);
	}

	private IEnumerator DownLoadComplete()
	{
		yield return new WaitForSeconds(1.0f);
		StopCoroutine("ChangeTipText");
		StopCoroutine("MovePuzzle");
	}

	public void CancelDownload()
	{
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent -= ShowProgress;
		StopCoroutine("ChangeTipText");
		StopCoroutine("MovePuzzle");
		StopCoroutine("DownLoadStart");
		ClosePopup();
	}


	public void ShowProgress(float fRate)
	{
		pBar.value = fRate;
		// fRate runs from 0 to 1, and the cast truncates, so 0.456 shows 45%.
		labelRate.text = (int)(fRate * 100) + "%";

		// On completion, tips and puzzle stop after one second, but the popup stays open.
		if(fRate >= 1f)
		{
			StartCoroutine("DownLoadComplete");
		}
	}

	private void Awake()
	{
		TapjoyLog.PageView("Download-Android");
		puzzleOriPosArray.Clear();
		for(int i = 0; i < puzzleArray.Length; i ++)
		{
			puzzleOriPosArray.Add(puzzleArray[i].transform.position);
		}

	}

	private void OnDestroy()
	{
		ClosePopup();
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent	-= ShowProgress;
		StopCoroutine("ChangeTipText");
		StopCoroutine("MovePuzzle");
		StopCoroutine("DownLoadStart");
		StopCoroutine("DownLoadComplete");
	}

	private void OnDisable()
	{
		// StopCoroutine with a string stops only coroutines that were started with that same name.
		PritevioPlatform.GetContentResourceController().OnDownLoadProgressEvent	-= ShowProgress;
		StopCoroutine("ChangeTipText");
		StopCoroutine("MovePuzzle");
		StopCoroutine("DownLoadStart");
		StopCoroutine("DownLoadComplete");
	}

	private void Start ()
	{
	}
}
