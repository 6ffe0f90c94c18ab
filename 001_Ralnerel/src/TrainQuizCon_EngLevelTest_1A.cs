/*
 * Runs a train quiz whose question order comes from the shuffled wheelIndexes array. Each round,
 * the train slides to the centre and the question scene appears, and a touched item is compared
 * with that round's answer. On success, the train's matching wheel children appear, early rounds
 * add score, and the train slides out left and is placed at its right position for the next entry.
 * On fail, the train stays where it is. After the last round, the pass result from playerInfoCon
 * is written to PlayerPrefs and the end scene is shown.
 */
using UnityEngine;
using System.Collections;

public class TrainQuizCon_EngLevelTest_1A : SHGameBase
{
    public GameObject[] touchAbleItems;

    public GameObject[] questionScenes;
    public GameObject[] itemTouchInduceEffs;
    public GameObject[] wheelAppearEffs;
    public GameObject gameDoneEff;

    public GameObject[] successEffs = new GameObject[2];

    public GameObject train;
    public GameObject itemBack;

    public EngLevelTestPlayerInfoCon playerInfoCon;

    public Transform itemBackUpForm;
    public Transform itemBackDownForm;
    public Transform trainLeftForm;
    public Transform trainCenForm;
    public Transform trainRightForm;
    public float itemMoveTime = 1.5f;

    public AudioSource itemMoveInSound;
    public AudioSource itemMoveOutSound;
    public AudioSource touchActivateSound;
    public AudioSource wheelAppearSound;
    public AudioSource successSound;
    public AudioSource failSound;
    public AudioSource gameDoneSound;

    public string[] answerItemNames;
    public int[] wheelIndexes;
    int i_gameState;

    void Start()
    {
        // Shuffled once, so the question order is fixed for the whole game; entry i_gameState
        // selects the question, hint and answer of the current round.
        ShuffleArray<int>(wheelIndexes);
        startScene.SetActive(true);
    }

    void Update()
    {
        if (Time.timeScale == 0.0f)
        {
            return;
        }

        ControlInput();
        CheckWaitTime();
    }

    void ControlInput()
    {
        if (isTouchEnable)
        {
            if (GetTouch(gameCam, out ray)) 
            {
                if (Physics.Raycast(ray, out hit))
                {
                    hitObj = hit.transform.gameObject;
                    for (int i = 0; i < touchAbleItems.Length; i++)
                    {
                        if (hitObj == touchAbleItems[i])
                        {
                            DeactivateTouch();
                            StopScene(waitScenes);
                            // The answer is the one at this round's shuffled index; the counter
                            // has not been incremented yet.
                            if (hitObj.name == answerItemNames[wheelIndexes[i_gameState]])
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
        successSound.Play();
        for (int i = 0; i < successEffs.Length; i++)
        {
            // Effects are placed at the x and y of the touched item's parent and keep their
            // prefab's z and rotation.
            GameObject successEffClone = Instantiate(successEffs[i], new Vector3(hitObj.transform.parent.position.x, hitObj.transform.parent.position.y, successEffs[i].transform.position.z), successEffs[i].transform.rotation) as GameObject;
            successEffClone.SetActive(true);

            // star burst effect move up
            if (i == 1)
            {
                float tweenTime = 2.0f;
                iTween.MoveBy(successEffClone, iTween.Hash("y", 2.0f, "time", tweenTime, "easetype", iTween.EaseType.linear));
            }
        }

        int ranIndex = Random.Range(0, successScenes.Length);
        successScenes[ranIndex].SetActive(true);

        // ShowWheels runs before the increment, so it still matches the answer of the round just
        // played.
        ShowWheels();

        i_gameState++;
        // After the increment, score index 1 is added for the first four rounds only; e.g. a
        // correct answer in round five brings i_gameState to 5 and adds nothing.
        if (i_gameState <= 4) // add score before penalty occurs
        {
            playerInfoCon.PlusScoreAtIndex(1);
        }

        while (successScenes[ranIndex].activeSelf)
        {
            yield return null;
        }

        // The train leaves before the next round so it can re-enter from the right.
        yield return StartCoroutine("HideGameItems");
        CheckNextStep();
    }

    IEnumerator ProceedFail()
    {
        failSound.Play();

        int ranIndex = Random.Range(0, failScenes.Length);
        failScenes[ranIndex].SetActive(true);

        // The fail path does not call HideGameItems, so the train stays at the centre and the next
        // ShowGameItems skips its move.
        i_gameState++;

        while (failScenes[ranIndex].activeSelf)
        {
            yield return null;
        }

        CheckNextStep();
    }

    void ShowWheels()
    {
        for (int i = 0; i < train.transform.childCount; i++)
        {
            // Each child whose name contains the answer name is shown, so one answer can reveal
            // several objects.
            if (train.transform.GetChild(i).name.Contains(answerItemNames[wheelIndexes[i_gameState]]))
            {
                train.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        GameObject[] effClones = new GameObject[wheelAppearEffs.Length];
        for (int i = 0; i < effClones.Length; i++)
        {
            // Instantiate without a position keeps each effect prefab's own position and rotation.
            effClones[i] = Instantiate(wheelAppearEffs[i]) as GameObject;
            effClones[i].SetActive(true);
        }

        wheelAppearSound.Play();
    }

    void CheckNextStep()
    {
        // One round per touchable item, so wheelIndexes needs at least touchAbleItems.Length
        // entries.
        if (i_gameState < touchAbleItems.Length)
        {
            ReadyGame();    
        }
        else
        {
            // The stored result is 2 when IsPass returns true and 1 otherwise, and
            // PlayerPrefs.Save writes it before the end scene is shown.
            if (playerInfoCon.IsPass()) // pass
            {
                PlayerPrefs.SetInt("TestLevelResult", 2);
            }
            else // fail
            {
                PlayerPrefs.SetInt("TestLevelResult", 1);
            }
            PlayerPrefs.Save();

            gameDoneEff.SetActive(true);
            gameDoneSound.Play();
            endScene.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void ReadyGame()
    {
        // Hides every child whose name contains "wheel", clearing wheels revealed in the previous
        // round.
        for (int i = 0; i < train.transform.childCount; i++)
        {
            if (train.transform.GetChild(i).name.Contains("wheel"))
            {
                train.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        StartCoroutine("AskCardCoroutine");
    }

    IEnumerator AskCardCoroutine()
    {
        yield return StartCoroutine("ShowGameItems");

        questionScenes[wheelIndexes[i_gameState]].SetActive(true);
    }

    IEnumerator ShowGameItems()
    {
        // The move is skipped when the train is already within 0.001 units of the centre, which is
        // the case after a failed round.
        if (Vector3.Distance(train.transform.position, trainCenForm.position) > 0.001f)
        {
            itemMoveInSound.Play();

            iTween.MoveTo(train, iTween.Hash("position", trainCenForm.position, "time", itemMoveTime));

            // itemBack rises only before the first round; HideGameItems lowers it after a success
            // in the final round.
            if (i_gameState == 0) // first game item set only
            {
                iTween.MoveTo(itemBack, iTween.Hash("position", itemBackUpForm.position, "time", itemMoveTime));
            }

            yield return new WaitForSeconds(itemMoveTime);

            yield return null;
        }
    }

    IEnumerator HideGameItems()
    {
        itemMoveOutSound.Play();

        iTween.MoveTo(train, iTween.Hash("position", trainLeftForm.position, "time", itemMoveTime));

        // Equality means the round just finished was the last one.
        if (i_gameState == touchAbleItems.Length)
        {
            iTween.MoveTo(itemBack, iTween.Hash("position", itemBackDownForm.position, "time", itemMoveTime));
        }

        yield return new WaitForSeconds(itemMoveTime);

        yield return null;

        // After sliding out left, the train jumps to the right position so that it enters from the
        // right next time.
        train.transform.position = trainRightForm.position;
    }

    void CheckWaitTime()
    {
        if (waitCheckTime + waitTime < Time.time)
        {
            SetWaitCheckTimeFloatMax();
            // The hint scene uses the same shuffled index as the question.
            waitScenes[wheelIndexes[i_gameState]].SetActive(true);
        }
    }

    /// <summary>
    /// Performs array.Length swaps of two random positions, which may coincide.
    /// </summary>
    void ShuffleArray<T>(T[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int rand0 = Random.Range(0, array.Length);
            int rand1 = Random.Range(0, array.Length);

            T temp = array[rand0];
            array[rand0] = array[rand1];
            array[rand1] = temp;
        }
    }

    void ActivateTouch()
    {
        touchActivateSound.Play();

        for (int i = 0; i < itemTouchInduceEffs.Length; i++) // all items are touchable
        {
            itemTouchInduceEffs[i].SetActive(true);
        }

        SetWaitCheckTimeNow();
        // Runs after the prompt effects are shown and the idle timer is restarted, so the hint
        // delay is measured from the moment touch opens.
        SetIsTouchEnable();
    }

    /// <summary>
    /// Hides the prompt effects and calls the base helpers for the idle timer and touch state while
    /// a result plays.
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
