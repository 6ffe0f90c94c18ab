/*
 * Runs a picture quiz of gamePlayNum rounds, each built from resources[gamePlayCnt].
 * ReadyGameCoroutine picks a random picture set, makes its objects the touch targets, swaps their
 * world positions at random, grows them in, shows the set's question scene and enables touch.
 * ControlInput compares the touched item's list index with correctIndexes for that set and starts
 * ProceedSuccess or ProceedFail. Each of those waits for its feedback scene to close and then
 * starts CheckNextStep, which shrinks and clears the items before the next round or before the end
 * scene. The chosen set's question scene is also the only wait scene.
 */
using UnityEngine;
using System.Collections;

public class PictureQuizCon_E301_Quiz_01 : SHGameBase
{
    /// <summary>
    /// One entry per round, so there must be at least gamePlayNum entries.
    /// </summary>
    public PictureQuizResource[] resources;

    public GameObject[] endScenes = new GameObject[2];
    private enum EndScene { Success, Fail }

    public GameObject[] itemTouchInduceEffs;

	public PlayerInfoCon_E301_Quiz playerInfoCon;
    public AudioSource itemAppearSound;
    public AudioSource itemDisappearSound;
    public AudioSource touchActivateSound;
    public AudioSource successSound;
    public AudioSource failSound;

    public Camera cam2D;

    public int gamePlayNum = 4;
    /// <summary>
    /// The set chosen this round; it indexes picturesArray, questionScenes and correctIndexes in
    /// parallel.
    /// </summary>
    private int picturesArrayIndex;
	private int gamePlayCnt;
    public float scaleRatio = 0.01f;
    public float punchRatio = 0.2f;
    public float scaleTime = 0.5f;
    public float punchTime = 0.2f;


    System.Collections.Generic.List<GameObject> touchAbleItemList = new System.Collections.Generic.List<GameObject>();
    System.Collections.Generic.List<Vector3> touchAbleItemLocalScaleList = new System.Collections.Generic.List<Vector3>();

    /// <summary>
    /// Set k is described by picturesArray[k], questionScenes[k] and correctIndexes[k];
    /// correctIndexes[k] is the position of the right object in that set's gameObjArray.
    /// </summary>
    [System.Serializable]
    public class PictureQuizResource
    {
        public GameObjArray[] picturesArray;
        public GameObject[] questionScenes;
        public int[] correctIndexes;
    }

    void Start()
    {
		startScene.SetActive(true);		
    }

    void Update()
    {
        if( Time.timeScale == 0.0f )
            return;
        ControlInput();
        StartCoroutine("CheckWaitTime");
    }

    void ControlInput()
    {
        if (isTouchEnable)
        {
            if( GetTouch(gameCam, out ray) )
            {
				if( Physics.Raycast(ray, out hit) )
                {
                    hitObj = hit.transform.gameObject;
                    for (int i = 0; i < touchAbleItemList.Count; i++)
                    {
                        if (hitObj == touchAbleItemList[i])
                        {
                            StopScene(waitScenes);
                            DeactivateTouch();
                            // The postfix increment reads the current round and then advances it.
                            // For example, with gamePlayCnt 0 and picturesArrayIndex 2, i is
                            // checked against resources[0].correctIndexes[2] and gamePlayCnt
                            // becomes 1.
                            if (i == resources[gamePlayCnt++].correctIndexes[picturesArrayIndex])
                            {
                                StartCoroutine("ProceedSuccess");
                            }
                            else
                            {
                                StartCoroutine("ProceedFail");
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    IEnumerator ProceedSuccess()
    {
		// Only a correct answer adds to the score at index 1.
		playerInfoCon.PlusScoreAtIndex(1);
        successSound.Play();

        // Projects the touched item to the screen and back through the 2D camera so the effect
        // appears over it.
        Vector3 screenPos = gameCam.WorldToScreenPoint( hitObj.transform.position );
        screenPos.z = cam2D.WorldToScreenPoint( successEff.transform.position ).z;
        successEff.transform.position = cam2D.ScreenToWorldPoint(screenPos);
        successEff.SetActive(true);
        

		int ranIndex = Random.Range(0, successScenes.Length);
		successScenes[ranIndex].SetActive(true);
		while(successScenes[ranIndex].activeSelf == true)
			yield return null;
        
        StartCoroutine("CheckNextStep");
    }

    IEnumerator ProceedFail()
    {
		failSound.Play();
       
		// Shakes all current items sideways as wrong-answer feedback.
		for (int i = 0; i < touchAbleItemList.Count; i++)
		{
			iTween.PunchPosition(touchAbleItemList[i], Vector3.right * punchRatio, punchTime);

		}
		int ranIndex = Random.Range(0, failScenes.Length);
		failScenes[ranIndex].SetActive(true);
		while(failScenes[ranIndex].activeSelf == true)
			yield return null;
        
        StartCoroutine("CheckNextStep");
    }
    
    IEnumerator CheckNextStep()
    {
        // ReadyGameCoroutine appends without clearing, so the previous round's items are shrunk,
        // reset to full scale and removed here.
        if (gamePlayCnt > 0)
        {           
            for (int i = 0; i < touchAbleItemList.Count; i++)
            {
                iTween.ScaleTo(touchAbleItemList[i], iTween.Hash("scale", touchAbleItemLocalScaleList[i] * scaleRatio,
                                                                    "time", scaleTime,
                                                                    "easetype", iTween.EaseType.easeInOutExpo));
            }
			itemDisappearSound.Play();
            yield return new WaitForSeconds(scaleTime);
            yield return null;

            for (int i = 0; i < touchAbleItemList.Count; i++)
            {
                touchAbleItemList[i].SetActive(false);
                touchAbleItemList[i].transform.localScale = touchAbleItemLocalScaleList[i];
            }

            touchAbleItemList.Clear();
            touchAbleItemLocalScaleList.Clear();
        }
        
		if (gamePlayCnt < gamePlayNum)
		{
			ReadyGame();
		}
		else
		{
            if (playerInfoCon.IsPass())
                endScenes[(int)EndScene.Success].SetActive(true);
            else
                endScenes[(int)EndScene.Fail].SetActive(true);

            gameObject.SetActive(false);
		}
    }
    
	void ReadyGame()
	{
		StartCoroutine("ReadyGameCoroutine");
	}

    IEnumerator ReadyGameCoroutine()
    {
        // The picture set is chosen at random each round.
        picturesArrayIndex = Random.Range(0, resources[gamePlayCnt].picturesArray.Length);
        
		// A new one-element array, so the idle prompt repeats this round's question.
		waitScenes = new GameObject[1];
		
        waitScenes[0] = resources[gamePlayCnt].questionScenes[picturesArrayIndex];
        for( int i = 0; i < resources[gamePlayCnt].picturesArray[picturesArrayIndex].gameObjArray.Length; i++ )
        {
            touchAbleItemList.Add(resources[gamePlayCnt].picturesArray[picturesArrayIndex].gameObjArray[i]);
            // Indexes line up because the lists are empty when a round starts.
            touchAbleItemLocalScaleList.Add(touchAbleItemList[i].transform.localScale);
            
            touchAbleItemList[i].transform.localScale *= scaleRatio;
        }
        // Positions are swapped, not list order, so the correct index still applies; the copied
        // array refers to the same objects, so the moves affect the items.
        ShuffleGameObjectPos(touchAbleItemList.ToArray());


        for (int i = 0; i < touchAbleItemList.Count; i++)
        {
            touchAbleItemList[i].SetActive(true);
        }
        for( int i = 0; i < touchAbleItemList.Count; i++ )
        {
            iTween.ScaleTo(touchAbleItemList[i], iTween.Hash("scale", touchAbleItemLocalScaleList[i],
                                                                "time", scaleTime,
                                                                "easetype", iTween.EaseType.easeInOutExpo));
        }
		itemAppearSound.Play();
        yield return new WaitForSeconds(scaleTime);
        yield return null;
		// Touch is enabled only after this scene has been closed.
		GameObject questionScene = resources[gamePlayCnt].questionScenes[picturesArrayIndex];
        questionScene.SetActive(true);

        while (questionScene.activeSelf)
            yield return null;

		ActivateTouch();
    }
    
	IEnumerator CheckWaitTime()
	{
		if (waitCheckTime + waitTime < Time.time)
		{
			SetWaitCheckTimeFloatMax();
			// Setting the check time to maximum stops the prompt from re-triggering while shown;
			// the timer restarts after it closes.
			waitScenes[0].SetActive(true);
			while(waitScenes[0].activeSelf == true)
				yield return null;
			SetWaitCheckTimeNow();
		}
	}

    void ShuffleArray<T>(T[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int randomIndex1 = Random.Range(0, array.Length);
            int randomIndex2 = Random.Range(0, array.Length);
            T tmp = array[randomIndex1];
            array[randomIndex1] = array[randomIndex2];
            array[randomIndex2] = tmp;
        }
    }

    /// <summary>
    /// Swaps the world positions of two random objects, possibly the same one, once for each
    /// element.
    /// </summary>
    void ShuffleGameObjectPos(GameObject[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int randomIndex1 = Random.Range(0, array.Length);
            int randomIndex2 = Random.Range(0, array.Length);
            Vector3 tmpPos = array[randomIndex1].transform.position;
            array[randomIndex1].transform.position = array[randomIndex2].transform.position;
            array[randomIndex2].transform.position = tmpPos;
        }
    }


	/// <summary>
	/// Shows hint effects, restarts the idle timer and accepts touches.
	/// </summary>
	void ActivateTouch()
	{
        touchActivateSound.Play();
        
        for (int i = 0; i < itemTouchInduceEffs.Length; i++)
        {
            itemTouchInduceEffs[i].SetActive(true);
        }
		SetWaitCheckTimeNow();
		SetIsTouchEnable();
    }
	/// <summary>
	/// Hides hint effects and stops idle prompts and touches until the next ActivateTouch.
	/// </summary>
	void DeactivateTouch()
	{
        for (int i = 0; i < itemTouchInduceEffs.Length; i++)
        {
            itemTouchInduceEffs[i].SetActive(false);
        }
		SetWaitCheckTimeFloatMax();
		SetIsTouchDisable();
    }
}
