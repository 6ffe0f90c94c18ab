/*
 * Runs a card quiz in which each round places one correct item and several distractor items on
 * shuffled cards, plays a question scene, and then waits for the player to touch an item. A touch
 * on the item expected for the round adds a score point and plays a success scene, and any other
 * placed item shakes the cards and plays a fail scene. Both paths lead to CheckNextStep, which
 * shrinks and hides the round's items and then either readies the next round or, after gamePlayNum
 * rounds, shows the end scene. The itemIndexes order, shuffled once in Start and advanced by
 * gamePlayCnt, decides which item each round asks for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardQuizCon_E301_Quiz_01 : SHGameBase 
{
    public GameObject[] cards;
    public GameObject[] questionScenes;
    public GameObject[] itemTouchInduceEffs;
    public PlayerInfoCon_E301_Quiz playerInfoCon;
    public AudioSource itemAppearSound;
    public AudioSource itemDisappearSound;
    public AudioSource touchActivateSound;
    public AudioSource successSound;
    public AudioSource failSound;
    public Camera cam2D;
    public string[] itemNames;
    public int[] cardIndexes;
    public int[] itemIndexes;
    public int gamePlayNum = 6;
    public float scaleRatio = 0.01f;
    public float punchRatio = 0.2f;
    public float scaleTime = 0.5f;
    public float punchTime = 0.2f;

    /// <summary>
    /// Round counter. It is incremented at the moment of a touch, so after a touch it already
    /// points at the next round.
    /// </summary>
    private int gamePlayCnt = 0;
    /// <summary>
    /// Items placed on cards this round. The scale list below is kept in the same order so each
    /// item can be restored after shrinking.
    /// </summary>
    private List<GameObject> touchAbleItemList = new List<GameObject>();
    private List<Vector3> touchAbleItemLocalScaleList = new List<Vector3>();



    void Start()
    {
        // Shuffled once per play, and this one order drives the question, wait and answer lookups
        // for every round.
        ShuffleArray<int>(itemIndexes);
        startScene.SetActive(true);
    }

    void Update()
    {
        // While paused there is neither input handling nor an idle check.
        if (Time.timeScale == 0) return;

        ControlInput();
        // Started every frame, but it only acts once the idle time has passed.
        StartCoroutine("CheckWaitTime");
    }

    void ControlInput()
    {
        if (isTouchEnable && GetTouch(gameCam, out ray) && Physics.Raycast(ray, out hit))
        {
            hitObj = hit.transform.gameObject;
            // Only items placed this round count, so hits on any other collider are ignored.
            for (int i = 0; i < touchAbleItemList.Count; i++)
            {
                if (hitObj == touchAbleItemList[i])
                {
                    // Touch is disabled before the answer coroutine runs, so a second touch cannot
                    // be judged for the same round.
                    StopScene(waitScenes);
                    DeactivateTouch();

                    // Compares against the expected item and then advances the round. For example,
                    // in round 0 with itemIndexes starting [3, ...], the touched object must be
                    // named itemNames[3].
                    if (hitObj.name == itemNames[itemIndexes[gamePlayCnt++]])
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

    IEnumerator ProceedSuccess()
    {
        playerInfoCon.PlusScoreAtIndex(0);

        successSound.Play();
        // Converts the touched item's screen position from the 3D camera into the 2D camera's
        // world space at the effect's current depth, so the success effect appears over the
        // touched card.
        Vector3 screenPos = gameCam.WorldToScreenPoint(hitObj.transform.position);
        screenPos.z = cam2D.WorldToScreenPoint(successEff.transform.position).z;
        successEff.transform.position = cam2D.ScreenToWorldPoint(screenPos);
        successEff.SetActive(true);

        int ranIndex = Random.Range(0, successScenes.Length);
        successScenes[ranIndex].SetActive(true);
        while (successScenes[ranIndex].activeSelf) yield return null;

        StartCoroutine("CheckNextStep");
    }

    IEnumerator ProceedFail()
    {
        failSound.Play();

        // Shakes every card sideways by punchRatio over punchTime.
        for (int i = 0; i < cards.Length; i++)
        {
            iTween.PunchPosition(cards[i], Vector3.right * punchRatio, punchTime);
        }

        int ranIndex = Random.Range(0, failScenes.Length);
        failScenes[ranIndex].SetActive(true);
        while (failScenes[ranIndex].activeSelf) yield return null;

        StartCoroutine("CheckNextStep");
    }

    IEnumerator CheckNextStep()
    {
        // Skipped when no round has been played yet, since nothing has been placed.
        if (gamePlayCnt > 0)
        {
            for (int i = 0; i < touchAbleItemList.Count; i++)
            {
                iTween.ScaleTo(touchAbleItemList[i], iTween.Hash("scale", touchAbleItemLocalScaleList[i] * scaleRatio, "time", scaleTime, "easetype", iTween.EaseType.linear));
            }

            itemDisappearSound.Play();
            // Waits out the shrink tween plus one frame before hiding each item and restoring its
            // scale, so later rounds can reuse the objects at full size.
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

        // With gamePlayNum 6, the sixth touch leaves gamePlayCnt at 6, so the end scene shows
        // instead of another round.
        if (gamePlayCnt < gamePlayNum)
        {
            ReadyGame();
        }
        else
        {
            endScene.SetActive(true);
            gameObject.SetActive(false);
        }
    }


    void ReadyGame()
    {
        StartCoroutine("ReadyGameCoroutine");
    }

    IEnumerator ReadyGameCoroutine()
    {
        // Item names in round order, so this round's answer sits at index gamePlayCnt. itemIndexes
        // needs at least as many entries as itemNames.
        List<string> itemNameList = new List<string>();

        for (int i = 0; i < itemNames.Length; i++)
        {
            itemNameList.Add(itemNames[itemIndexes[i]]);
        }

        // Card order is shuffled, so cardIndexes[0], which always receives the answer, lands on a
        // random card.
        ShuffleArray<int>(cardIndexes);

        for (int i = 0; i < cardIndexes.Length; i++)
        {
            // The answer is removed from the list once placed, and each distractor name is removed
            // after use, so no name appears twice among the cards.
            if (i == 0)
            {
                GameObject item = cards[cardIndexes[i]].transform.FindChild(itemNameList[gamePlayCnt]).gameObject;
                touchAbleItemList.Add(item);
                touchAbleItemLocalScaleList.Add(item.transform.localScale);
                // The item starts at scaleRatio of its size so the tween below can grow it back to
                // the stored scale.
                item.transform.localScale *= scaleRatio;
                item.SetActive(true);
                itemNameList.RemoveAt(gamePlayCnt);
            }
            else
            {
                int randomIndex = Random.Range(0, itemNameList.Count);
                GameObject item = cards[cardIndexes[i]].transform.FindChild(itemNameList[randomIndex]).gameObject;
                touchAbleItemList.Add(item);
                touchAbleItemLocalScaleList.Add(item.transform.localScale);
                item.transform.localScale *= scaleRatio;
                item.SetActive(true);
                itemNameList.RemoveAt(randomIndex);
            }
        }

        for (int i = 0; i < touchAbleItemList.Count; i++)
        {
            iTween.ScaleTo(touchAbleItemList[i], iTween.Hash("scale", touchAbleItemLocalScaleList[i], "time", scaleTime, "easetype", iTween.EaseType.linear));
        }

        itemAppearSound.Play();
        yield return new WaitForSeconds(scaleTime);
        yield return null;

        // Touch is enabled only after the round's question scene has closed.
        questionScenes[itemIndexes[gamePlayCnt]].SetActive(true);
        while (questionScenes[itemIndexes[gamePlayCnt]].activeSelf) yield return null;

        ActivateTouch();
    }

    IEnumerator CheckWaitTime()
    {
        // Once the player has been idle for waitTime, shows the wait scene for the current item
        // and restarts the idle clock after it closes.
        if (waitCheckTime + waitTime < Time.time)
        {
            SetWaitCheckTimeFloatMax();
            waitScenes[itemIndexes[gamePlayCnt]].SetActive(true);
            while (waitScenes[itemIndexes[gamePlayCnt]].activeSelf) yield return null;
            SetWaitCheckTimeNow();
        }
    }

    /// <summary>
    /// Swaps a randomly chosen pair of entries array.Length times. A swap may pick the same slot
    /// twice and leave the array unchanged.
    /// </summary>
    void ShuffleArray<T>(T[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int s = Random.Range(0, array.Length);
            int d = Random.Range(0, array.Length);
            T temp = array[s];

            array[s] = array[d];
            array[d] = temp;
        }
    }

    /// <summary>
    /// Enables touch, turns on the touch hint effects and restarts the idle clock. DeactivateTouch
    /// reverses each of these steps.
    /// </summary>
    void ActivateTouch()
    {
        touchActivateSound.Play();
        for (int i = 0; i < itemTouchInduceEffs.Length; i++) itemTouchInduceEffs[i].SetActive(true);

        SetWaitCheckTimeNow();
        SetIsTouchEnable();
    }

    void DeactivateTouch()
    {
        for (int i = 0; i < itemTouchInduceEffs.Length; i++) itemTouchInduceEffs[i].SetActive(false);

        SetWaitCheckTimeFloatMax();
        SetIsTouchDisable();

    }
}
