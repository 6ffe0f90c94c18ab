/*
 * Runs a box quiz round by round. The shuffled boxIndexes array picks the question, hint and
 * answer for each round. A raycast touch on one of touchableItems is checked against that round's
 * answer name, and a success or fail coroutine plays its scene. CheckNextStep then either asks the
 * next question or ends the game. On success the touched item flies into and out of the box and is
 * hidden, so later rounds offer fewer items. An idle timer from the base class triggers a hint
 * scene and a scale pulse on the remaining items.
 */
using UnityEngine;
using System.Collections;

public class BoxQuizCon_EngLevelTest_1B : SHGameBase
{
    public GameObject[] touchableItems;

    public GameObject[] questionScenes;
    public GameObject[] itemTouchInduceEffs;
    public GameObject gameDoneEff;

    public GameObject[] successEffs = new GameObject[2];

    public EngLevelTestPlayerInfoCon playerInfoCon;

    public Transform boxCenForm;
    public Transform[] boxOutForms;
    public float itemScaleRatio = 1.3f;
    public float itemMoveTime = 1.5f;
    public float itemScaleTime = 0.35f;
    public float itemRotation = 3.0f;

    public AudioSource itemMoveSound;
    public AudioSource touchActivateSound;
    public AudioSource itemScaleSound;
    public AudioSource successSound;
    public AudioSource failSound;
    public AudioSource gameDoneSound;

    public string[] answerItemNames;
    public int[] boxIndexes;
    int i_gameState;
    /// <summary>
    /// The ControlInput loop breaks on a match, so this field is left at the touched item's index;
    /// ProceedSuccess reads it to place the success effects at that item's prompt-effect position.
    /// </summary>
    int itemIndex;

    /// <summary>
    /// Scales captured in Start so each pulse from CheckWaitTime can be undone exactly, even when a
    /// tween is stopped midway.
    /// </summary>
    Vector3[] touchableItemsOriginLocalScales;

    void Start()
    {
        // Shuffled in place once, so the question order differs each run but stays fixed for the
        // whole game; entry i_gameState selects the question, wait scene and answer name of the
        // current round.
        ShuffleArray<int>(boxIndexes);

        touchableItemsOriginLocalScales = new Vector3[touchableItems.Length];
        for (int i = 0; i < touchableItemsOriginLocalScales.Length; i++)
        {
            touchableItemsOriginLocalScales[i] = touchableItems[i].transform.localScale;
        }

        startScene.SetActive(true);
    }

    void Update()
    {
        if (Time.timeScale == 0.0f)
        {
            return;
        }

        ControlInput();
        // Started every frame; the coroutine acts only when waitCheckTime + waitTime is below
        // Time.time, and it calls SetWaitCheckTimeFloatMax before it yields.
        StartCoroutine("CheckWaitTime");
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
                    for (itemIndex = 0; itemIndex < touchableItems.Length; itemIndex++)
                    {
                        if (hitObj == touchableItems[itemIndex]) // there should be only one matches though overall IF structure maintained
                        {
                            DeactivateTouch();
                            StopScene(waitScenes);

                            // A touch can land during a hint pulse. The running CheckWaitTime is
                            // stopped and every item's tween is halted with its scale restored, so
                            // the item starts its flight at its original size.
                            StopCoroutine("CheckWaitTime");
                            for (int i = 0; i < touchableItems.Length; i++) 
                            {
                                iTween.Stop(touchableItems[i]);
                                touchableItems[i].transform.localScale = touchableItemsOriginLocalScales[i];
                            }

                            // The touched object's name must equal the answer at this round's
                            // shuffled index; e.g. with boxIndexes {2,0,1} the first round
                            // compares against answerItemNames[2].
                            if (hitObj.name == answerItemNames[boxIndexes[i_gameState]])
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
            // Each effect is spawned at the touched item's prompt-effect position but keeps its
            // prefab's rotation.
            GameObject successEffClone = Instantiate(successEffs[i], itemTouchInduceEffs[itemIndex].transform.position, successEffs[i].transform.rotation) as GameObject;
            successEffClone.SetActive(true);

            // star burst effect move up
            if (i == 1)
            {
                float tweenTime = 2.0f;
                iTween.MoveBy(successEffClone, iTween.Hash("y", 2.0f, "time", tweenTime, "easetype", iTween.EaseType.linear));
            }
        }

        int successSceneIndex = Random.Range(0, successScenes.Length);
        successScenes[successSceneIndex].SetActive(true);

        // The item travels to the box centre, then, after itemMoveTime, to a randomly chosen out
        // position while rotating by itemRotation about y, so the flight lasts two itemMoveTime
        // periods before the item is hidden.
        iTween.MoveTo(hitObj, iTween.Hash("position", boxCenForm.position, "time", itemMoveTime));
        itemMoveSound.Play();
        yield return new WaitForSeconds(itemMoveTime);
        int boxOutFormIndex = Random.Range(0, boxOutForms.Length);
        iTween.MoveTo(hitObj, iTween.Hash("position", boxOutForms[boxOutFormIndex].position, "time", itemMoveTime));
        iTween.RotateBy(hitObj, iTween.Hash("y", itemRotation, "time", itemMoveTime, "easetype", iTween.EaseType.linear));

        itemMoveSound.Play();
        yield return new WaitForSeconds(itemMoveTime);
        yield return null;

        // Hiding the item removes it from later rounds, which is why CheckWaitTime and
        // ActivateTouch check activeSelf.
        hitObj.SetActive(false);

        // The round advances only after the success scene has deactivated itself.
        while (successScenes[successSceneIndex].activeSelf)
        {
            yield return null;
        }

        // After the increment, i_gameState counts finished rounds, so score index 2 is added for
        // successes in rounds one to five; a success in round six brings it to 6 and adds nothing.
        i_gameState++;
        if (i_gameState <= 5) // add score before penalty occurs
        {
            playerInfoCon.PlusScoreAtIndex(2);
        }
        CheckNextStep();
    }

    IEnumerator ProceedFail()
    {
        failSound.Play();

        int failSceneIndex = Random.Range(0, failScenes.Length);
        // The fail path leaves the touched item in place and adds no score.
        failScenes[failSceneIndex].SetActive(true);

        while (failScenes[failSceneIndex].activeSelf)
        {
            yield return null;
        }

        i_gameState++; // even faile cutscene done, move gameplay forward, only remember not to count this as a successful completion
        CheckNextStep();
    }

    void CheckNextStep()
    {
        // Rounds continue until one has been played for each answer name; with six names the game
        // ends once i_gameState reaches 6.
        if (i_gameState < answerItemNames.Length)
        {
            ReadyGame();    
        }
        else
        {
            // Saves the next scene name through the player info before showing the end effect and
            // scene and disabling this controller.
            playerInfoCon.SaveNextSceneName();
            gameDoneEff.SetActive(true);
            gameDoneSound.Play();
            endScene.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void ReadyGame()
    {
        StartCoroutine("AskCardCoroutine");
    }

    IEnumerator AskCardCoroutine()
    {
        // Shows the question for the current round's shuffled index; touch is not enabled here.
        questionScenes[boxIndexes[i_gameState]].SetActive(true);
        yield return null;
    }

    IEnumerator CheckWaitTime()
    {
        if (waitCheckTime + waitTime < Time.time)
        {
            SetWaitCheckTimeFloatMax();
            // The hint scene uses the same shuffled index as the question.
            waitScenes[boxIndexes[i_gameState]].SetActive(true);

            for (int i = 0; i < touchableItems.Length; i++)
            {
                if (touchableItems[i].activeSelf) // only activated object affected
                {
                    // Each still-active item grows to itemScaleRatio times its original scale and
                    // back in a ping-pong loop; with ratio 1.3 and time 0.35, one out-and-back
                    // takes 0.7 s, which is the wait below.
                    iTween.ScaleTo(touchableItems[i], iTween.Hash("scale", touchableItemsOriginLocalScales[i] * itemScaleRatio, "time", itemScaleTime, "looptype", "pingpong"));
                }
            }

            itemScaleSound.Play();

            yield return new WaitForSeconds(itemScaleTime * 2); // local scale could be changed during scale change, reset before move step

            for (int i = 0; i < touchableItems.Length; i++) // reset all scale back to original
            {
                iTween.Stop(touchableItems[i]);
                touchableItems[i].transform.localScale = touchableItemsOriginLocalScales[i];
            }
        }
    }

    /// <summary>
    /// Performs array.Length swaps of two randomly picked positions, which may coincide; arrays of
    /// length 0 or 1 are left unchanged.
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

    /// <summary>
    /// Shows the prompt effect only for items still active, restarts the idle timer and enables
    /// touch; itemTouchInduceEffs and touchableItems share indices, so touchableItems must be at
    /// least as long.
    /// </summary>
    void ActivateTouch()
    {
        touchActivateSound.Play();

        for (int i = 0; i < itemTouchInduceEffs.Length; i++)
        {
            if (touchableItems[i].activeSelf)
            {
                itemTouchInduceEffs[i].SetActive(true);
            }
        }            

        SetWaitCheckTimeNow();
        SetIsTouchEnable();
    }

    /// <summary>
    /// Hides every prompt effect, then calls the base helpers for the idle timer and touch state,
    /// so no further touch is handled while a result plays.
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
