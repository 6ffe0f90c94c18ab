/*
 * Runs an alphabet-matching quiz in rounds: each round shows one sketchbook page and places letter
 * items on the cards, and one of those letters matches the page. Start builds index arrays and
 * shuffles the page order. ReadyGameCoroutine then puts the matching letter first in
 * touchAbleItemList, fills the other cards with distinct random letters, grows them in, plays the
 * question scene and enables touch. ControlInput counts the round and starts ProceedSuccess or
 * ProceedFail, and both of them finish in CheckNextStep. CheckNextStep resets the items, turns the
 * page and readies the next round, or shows an end scene once gamePlayNum rounds are done.
 */
using UnityEngine;
using System.Collections;
public class AlphabetQuizCon_E301_Quiz_02 : SHGameBase
{
    /// <summary>
    /// One page per question. ReadyGameCoroutine takes the page's letter from its parent's name,
    /// and the result coroutines reveal the page's child whose name matches the correct item.
    /// </summary>
    public GameObject[] sketchBooks;
    /// <summary>
    /// Each card needs a child for every letter, because letters are looked up by name on whichever
    /// card is picked; the child names of cards[0] form the letter pool.
    /// </summary>
    public GameObject[] cards;
    /// <summary>
    /// Indexed by the values in sketchBookIndexes, so there must be one entry per sketchbook; Start
    /// also assigns this array as the wait scenes.
    /// </summary>
    public GameObject[] questionScenes;

    public GameObject[] signs = new GameObject[2];
    /// <summary>
    /// O (0) also serves as the list position of the correct item and as the score index.
    /// </summary>
    private enum Sign { O, X }

    public GameObject[] endScenes = new GameObject[2];
    private enum EndScene { Success, Fail }
    
    public GameObject[] itemTouchInduceEffs;

    public PlayerInfoCon_E301_Quiz playerInfoCon;
    public AudioSource itemAppearSound;
    public AudioSource turnPageSound;
    public AudioSource touchActivateSound;
    public AudioSource successSound;
    public AudioSource failSound;

    public Camera cam2D;

    /// <summary>
    /// Each round uses a different entry of sketchBookIndexes, so this must not exceed
    /// sketchBooks.Length.
    /// </summary>
    public int gamePlayNum = 10;
    public int[] sketchBookIndexes;
    /// <summary>
    /// Reshuffled every round; the card at cardIndexes[0] receives the correct letter.
    /// </summary>
    public int[] cardIndexes;
    /// <summary>
    /// Rounds answered so far. It is incremented at the touch, before the result coroutines run, so
    /// during feedback the answered page is at gamePlayCnt - 1.
    /// </summary>
    private int gamePlayCnt;
    /// <summary>
    /// Items start at this fraction of their stored scale, for example 0.01 gives 1%, and are then
    /// tweened back to full size.
    /// </summary>
    public float scaleRatio = 0.01f;
    public float punchRatio = 0.2f;
    public float scaleTime = 0.5f;
    public float punchTime = 0.2f;

    /// <summary>
    /// Parallel lists: item i and its full-size scale, recorded before the item is shrunk; index 0
    /// is always the correct item.
    /// </summary>
    System.Collections.Generic.List<GameObject> touchAbleItemList = new System.Collections.Generic.List<GameObject>();
    System.Collections.Generic.List<Vector3> touchAbleItemLocalScaleList = new System.Collections.Generic.List<Vector3>();

    void Start()
    {
        // Identity permutation, for example {0,1,2} for three pages, which is then shuffled.
        sketchBookIndexes = new int[sketchBooks.Length];
        for (int i = 0; i < sketchBookIndexes.Length; i++)
        {
            sketchBookIndexes[i] = i;
        }

        cardIndexes = new int[cards.Length];
        for (int i = 0; i < cardIndexes.Length; i++)
        {
            cardIndexes[i] = i;
        }
        ShuffleArray<int>(sketchBookIndexes);

		// The idle prompt for a page is the same scene as its question.
		waitScenes = questionScenes;
        sketchBooks[sketchBookIndexes[gamePlayCnt]].SetActive(true);
		startScene.SetActive(true);
    }

    void Update()
    {
        if( Time.timeScale == 0.0f )
            return;
        ControlInput();
        // Started on every unpaused frame; CheckWaitTime only acts once waitTime has passed since
        // waitCheckTime.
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
                            // Closes any wait prompt and blocks further touches before the round
                            // is counted and the outcome begins.
                            StopScene(waitScenes);
                            DeactivateTouch();
							gamePlayCnt++;
                            // Only the item's position in the list decides the outcome, not which
                            // card it sits on, since ReadyGameCoroutine always adds the correct
                            // item first.
                            if (i == 0)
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
		playerInfoCon.PlusScoreAtIndex((int)Sign.O);
        signs[(int)Sign.O].SetActive(true);

        // Projects the touched item to the screen, keeps the 2D camera's depth for the effect,
        // then unprojects it so the effect appears over the item.
        Vector3 screenPos = gameCam.WorldToScreenPoint(hitObj.transform.position);
        screenPos.z = cam2D.WorldToScreenPoint(successEff.transform.position).z;
        successEff.transform.position = cam2D.ScreenToWorldPoint(screenPos);
        successEff.SetActive(true);
        
		successSound.Play();
		int ranIndex = Random.Range(0, successScenes.Length);
		successScenes[ranIndex].SetActive(true);

        // Pops the correct letter in on the answered page, growing it from scaleRatio back to its
        // original scale.
        GameObject alphabetObj = sketchBooks[sketchBookIndexes[gamePlayCnt - 1]].transform.FindChild(touchAbleItemList[(int)Sign.O].name).gameObject;
        Vector3 originLocalScale = alphabetObj.transform.localScale;

        alphabetObj.transform.localScale *= scaleRatio;
        alphabetObj.SetActive(true);
        iTween.ScaleTo(alphabetObj, iTween.Hash("scale", originLocalScale, "time", scaleTime, "easetype", iTween.EaseType.easeInOutExpo));
        yield return new WaitForSeconds(scaleTime);

        // Waits until the scene has been turned off elsewhere.
        while (successScenes[ranIndex].activeSelf == true)
            yield return null;

        StartCoroutine("CheckNextStep");
    }

    IEnumerator ProceedFail()
    {
        // A wrong answer adds no score; it shows X and shakes every card sideways.
        signs[(int)Sign.X].SetActive(true);

		failSound.Play();
		for (int i = 0; i < cards.Length; i++)
		{
			iTween.PunchPosition(cards[i], Vector3.right * punchRatio, punchTime);

		}

		int ranIndex = Random.Range(0, failScenes.Length);
		failScenes[ranIndex].SetActive(true);

        // The fail path also reveals the correct letter (list index 0), not the letter that was
        // touched.
        GameObject alphabetObj = sketchBooks[sketchBookIndexes[gamePlayCnt - 1]].transform.FindChild(touchAbleItemList[(int)Sign.O].name).gameObject;
        Vector3 originLocalScale = alphabetObj.transform.localScale;

        alphabetObj.transform.localScale *= scaleRatio;
        alphabetObj.SetActive(true);
        iTween.ScaleTo(alphabetObj, iTween.Hash("scale", originLocalScale, "time", scaleTime, "easetype", iTween.EaseType.easeInOutExpo));
        yield return new WaitForSeconds(scaleTime);

        while (failScenes[ranIndex].activeSelf == true)
            yield return null;

        StartCoroutine("CheckNextStep");
    }
    
    IEnumerator CheckNextStep()
    {
        // Clears away the previous round's items and signs.
        if (gamePlayCnt > 0)
        {           
            for (int i = 0; i < touchAbleItemList.Count; i++)
            {
                iTween.ScaleTo(touchAbleItemList[i], iTween.Hash("scale", touchAbleItemLocalScaleList[i] * scaleRatio,
                                                                    "time", scaleTime,
                                                                    "easetype", iTween.EaseType.easeInOutExpo));
            }
            yield return new WaitForSeconds(scaleTime);
            // Extra frame after the tween time before the scale is reset.
            yield return null;

            for (int i = 0; i < touchAbleItemList.Count; i++)
            {
                touchAbleItemList[i].SetActive(false);
                // Restores full scale so that when an item is reused, ReadyGameCoroutine records
                // its real size and not the shrunk one.
                touchAbleItemList[i].transform.localScale = touchAbleItemLocalScaleList[i];
            }
            for (int i = 0; i < signs.Length; i++)
            {
                signs[i].SetActive(false);
            }
        }
        
		if (gamePlayCnt < gamePlayNum)
		{
			// The answered page plays its animation while the next page is activated one frame
			// later; the old page is hidden once the animation stops.
			Animation ani = sketchBooks[sketchBookIndexes[gamePlayCnt - 1]].animation;
			ani.Play();
			turnPageSound.Play();
            yield return null;
            sketchBooks[sketchBookIndexes[gamePlayCnt]].SetActive(true);
			while( ani.isPlaying )
				yield return null;
            sketchBooks[sketchBookIndexes[gamePlayCnt - 1]].SetActive(false);
            while (sketchBooks[sketchBookIndexes[gamePlayCnt - 1]].activeSelf)
                yield return null;
			ReadyGame();
		}
		else
		{
            // After the last round, playerInfoCon.IsPass chooses the end scene, and this
            // controller then disables its own object.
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
        // CheckNextStep only restores scales, so the lists are emptied here before the new round.
        touchAbleItemList.Clear();
        touchAbleItemLocalScaleList.Clear();
        // Sorted letter pool, with each letter removed as it is used so no two cards share one.
        // For example, with pool {A,B,C,D} and answer C, the first card gets C and the pool
        // becomes {A,B,D}, from which each other card draws at random.
        System.Collections.Generic.List<string> alphabetList = new System.Collections.Generic.List<string>();
        for (int i = 0; i < cards[0].transform.childCount; i++)
        {
            alphabetList.Add(cards[0].transform.GetChild(i).name);
        }
        alphabetList.Sort();

        ShuffleArray<int>(cardIndexes);

         for (int i = 0; i < cardIndexes.Length; i++)
         {
             if (i == 0)
             {
                 GameObject card = cards[cardIndexes[i]];
                 GameObject sketchbook = sketchBooks[sketchBookIndexes[gamePlayCnt]];
                 // The page's parent name must be in the pool; otherwise FindIndex returns -1 and
                 // alphabetList[-1] throws.
                 string alphabet = sketchbook.transform.parent.name;
                 int listIndex = alphabetList.FindIndex(alphabetInList => alphabetInList == alphabet);
                 GameObject item = card.transform.FindChild(alphabetList[listIndex]).gameObject;
                 touchAbleItemList.Add(item);
                 touchAbleItemLocalScaleList.Add(item.transform.localScale);
                 item.transform.localScale *= scaleRatio;
                 item.SetActive(true);
                 
                 alphabetList.RemoveAt(listIndex);
             }
             else
             {
                 GameObject card = cards[cardIndexes[i]];
                 // Needs at least as many pool letters as there are cards.
                 int randomIndex = Random.Range(0, alphabetList.Count);
                 GameObject item = card.transform.FindChild(alphabetList[randomIndex]).gameObject;
                 touchAbleItemList.Add(item);
                 touchAbleItemLocalScaleList.Add(item.transform.localScale);
                 item.transform.localScale *= scaleRatio;
                 item.SetActive(true);
                 
                 alphabetList.RemoveAt(randomIndex);
             }
         }

        for (int i = 0; i < touchAbleItemList.Count; i++)
        {
            iTween.ScaleTo(touchAbleItemList[i], iTween.Hash("scale", touchAbleItemLocalScaleList[i],
                                                                "time", scaleTime,
                                                                "easetype", iTween.EaseType.easeInOutExpo));
        }
		itemAppearSound.Play();
        yield return new WaitForSeconds(scaleTime);
        yield return null;

        // Touch is enabled only after this question scene has been closed.
        questionScenes[sketchBookIndexes[gamePlayCnt]].SetActive(true);
        while (questionScenes[sketchBookIndexes[gamePlayCnt]].activeSelf)
            yield return null;
        
        

		ActivateTouch();
    }
    
	IEnumerator CheckWaitTime()
	{
		if (waitCheckTime + waitTime < Time.time)
		{
			SetWaitCheckTimeFloatMax();
			// Setting the check time to maximum stops the prompt from triggering again while it is
			// shown; the timer restarts once the prompt closes.
			waitScenes[sketchBookIndexes[gamePlayCnt]].SetActive(true);
			while(waitScenes[sketchBookIndexes[gamePlayCnt]].activeSelf == true)
				yield return null;
			SetWaitCheckTimeNow();
		}
	}

    /// <summary>
    /// Swaps two random positions, which may be the same, once for each element, working in place.
    /// </summary>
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

	void ActivateTouch()
	{
        // Shows the touch hint effects, restarts the idle timer and accepts touches.
        touchActivateSound.Play();
        for (int i = 0; i < itemTouchInduceEffs.Length; i++)
        {
            itemTouchInduceEffs[i].SetActive(true);
		}
        
		SetWaitCheckTimeNow();
        
		SetIsTouchEnable();
    }
	/// <summary>
	/// Hides the hint effects and stops idle prompts and touches until ActivateTouch runs again.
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
