/*
 * Runs a six-round card quiz. Each round, the cards are dealt a shuffled set of that round's item
 * names, move up one at a time, and then show the question. The touched item is compared with the
 * round's answer, a success or fail scene plays, and the cards slide back down before
 * CheckNextStep starts the next round or ends the game. Start copies the six exampleNames arrays
 * into itemNames, which i_gameState indexes by round. Correct answers score into one of two
 * sections: the first four rounds and the last two.
 */
using UnityEngine;
using System.Collections;

public class CardQuizCon_EngLevelTest_2A : SHGameBase
{
    public GameObject[] cards;

    public GameObject[] successEffs = new GameObject[2];

    public GameObject[] questionScenes;
    public GameObject[] itemTouchInduceEffs;

    public EngLevelTestPlayerInfoCon playerInfoCon;

    public Transform[] cardUpTransforms;
    public Transform[] cardDownTransforms;
    public float cardMoveTime = 1.5f;

    public AudioSource cardMoveSound;
    public AudioSource touchActivateSound;
    public AudioSource successSound;
    public AudioSource failSound;

    public string[] exampleNames01;
    public string[] exampleNames02;
    public string[] exampleNames03;
    public string[] exampleNames04;
    public string[] exampleNames05;
    public string[] exampleNames06;
    /// <summary>
    /// One row of candidate names per round; six rows, matching the six rounds CheckNextStep
    /// allows.
    /// </summary>
    string[][] itemNames = new string[6][];

    public string[] answerItemNames;
    /// <summary>
    /// Reshuffled in every ReadyGame; card i is dealt itemNames[round][cardIndexes[i]], so it must
    /// be at least as long as any row.
    /// </summary>
    public int[] cardIndexes;
    int i_gameState;

    /// <summary>
    /// Stays null until SetTouchAbleItems first runs, after which it lists the items shown on the
    /// cards this round.
    /// </summary>
    GameObject[] touchAbleItems;

    void Start()
    {
        // Rows are copied into fresh arrays rather than referencing the inspector fields.
        itemNames[0] = new string[exampleNames01.Length];
        for (int i = 0; i < itemNames[0].Length; i++)
        {
            itemNames[0][i] = exampleNames01[i];
        }

        itemNames[1] = new string[exampleNames02.Length];

        for (int i = 0; i < itemNames[1].Length; i++)
        {
            itemNames[1][i] = exampleNames02[i];
        }

        itemNames[2] = new string[exampleNames03.Length];
        for (int i = 0; i < itemNames[2].Length; i++)
        {
            itemNames[2][i] = exampleNames03[i];
        }

        itemNames[3] = new string[exampleNames04.Length];
        for (int i = 0; i < itemNames[3].Length; i++)
        {
            itemNames[3][i] = exampleNames04[i];
        }

        itemNames[4] = new string[exampleNames05.Length];
        for (int i = 0; i < itemNames[4].Length; i++)
        {
            itemNames[4][i] = exampleNames05[i];
        }

        itemNames[5] = new string[exampleNames06.Length];
        for (int i = 0; i < itemNames[5].Length; i++)
        {
            itemNames[5][i] = exampleNames06[i];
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
        // Checked every frame; the hint shows only after the idle time exceeds waitTime.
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
                            // i_gameState++ inside the index reads the current round's answer and
                            // then advances the counter, so the coroutines and CheckNextStep see
                            // the number of finished rounds.
                            if (hitObj.name == answerItemNames[i_gameState++])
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
        // Because the counter is already incremented, rounds 1 to 4 add to index 0 and rounds 5
        // and 6 add to index 1; e.g. a correct answer in round six sees 6 and adds to index 1.
        if (i_gameState <= 4) // 예시 1~4는 첫 번째 구간 
        {
            playerInfoCon.PlusScoreAtIndex(0);
        }
        else if (i_gameState <= 6) // 예시 5~6는 두 번재 구간
        {
            playerInfoCon.PlusScoreAtIndex(1);
        }


        successSound.Play();
        for (int i = 0; i < successEffs.Length; i++)
        {
            // 성공그래픽은 성공한 문제의 카드 위치에 나타나도록 변경 CardQuizCon_EngLevelTest_1B
            GameObject successEffClone = Instantiate(successEffs[i], new Vector3(hitObj.transform.position.x, hitObj.transform.position.y, successEffs[i].transform.position.z), successEffs[i].transform.rotation) as GameObject;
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

        // The result scene must deactivate itself before the cards return.
        while (successScenes[ranIndex].activeSelf)
        {
            yield return null;
        }

        // The cards move down together and the coroutine waits for the tween, so the next deal
        // begins from the lower positions.
        yield return StartCoroutine("MoveToCards", cardDownTransforms);
        CheckNextStep();
    }

    IEnumerator ProceedFail()
    {
        failSound.Play();

        int ranIndex = Random.Range(0, failScenes.Length);
        failScenes[ranIndex].SetActive(true);

        while (failScenes[ranIndex].activeSelf)
        {
            yield return null;
        }

        // On a wrong answer no score is added, but the cards still go down and play moves to the
        // next round.
        yield return StartCoroutine("MoveToCards", cardDownTransforms);
        CheckNextStep();
    }

    void CheckNextStep()
    {
        // The game ends once all six rounds are done: the end scene is activated and this
        // controller is switched off.
        if (i_gameState < 6)
        {
            ReadyGame();    
        }
        else
        {
            endScene.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void ReadyGame()
    {
        // A fresh shuffle each round changes which card shows which name.
        ShuffleArray<int>(cardIndexes);
        SetTouchAbleItems(itemNames[i_gameState]);

        StartCoroutine("AskCardCoroutine");
    }

    void SetTouchAbleItems(string[] itemNames)
    {
        // Items shown in the previous round are turned off before the new set is activated.
        if (touchAbleItems != null)
        {
            for (int i = 0; i < touchAbleItems.Length; i++)
            {
                touchAbleItems[i].SetActive(false);
            }
        }

        touchAbleItems = new GameObject[itemNames.Length];
        for (int i = 0; i < touchAbleItems.Length; i++)
        {
            // Finds the child of card i whose name is the shuffled entry; every card needs a child
            // for each name it can be given, and cards must be at least as long as the row.
            touchAbleItems[i] = cards[i].transform.FindChild(itemNames[cardIndexes[i]]).gameObject;
            touchAbleItems[i].SetActive(true);
        }
    }

    IEnumerator AskCardCoroutine()
    {
        // The question scene waits until the staggered move has finished.
        yield return StartCoroutine("MoveToCardsSeparate", cardUpTransforms);
        questionScenes[i_gameState].SetActive(true);
    }

    /// <summary>
    /// Moves all cards at the same time, plays one sound and waits cardMoveTime; forms must not
    /// exceed cards in length.
    /// </summary>
    IEnumerator MoveToCards(Transform[] forms)
    {
        for (int i = 0; i < forms.Length; i++)
        {
            iTween.MoveTo(cards[i], iTween.Hash("position", forms[i].position, "time", cardMoveTime));
        }

        cardMoveSound.Play();

        yield return new WaitForSeconds(cardMoveTime);

        yield return null;
    }

    // 카드가 모두 동시에 이동하지 아니하도록 변경 CardQuizCon_EngLevelTest_1B
    IEnumerator MoveToCardsSeparate(Transform[] forms)
    {
        // shuffle
        int[] tempCardIndex = new int[forms.Length];
        for (int i = 0; i < tempCardIndex.Length; i++)
        {
            tempCardIndex[i] = i;
        }
        // The shuffle sets only the start order; each card still moves to the target with its own
        // index.
        ShuffleArray<int>(tempCardIndex);

        float delayTime = 0.2f;
        for (int i = 0; i < forms.Length; i++)
        {
            iTween.MoveTo(cards[tempCardIndex[i]], iTween.Hash("position", forms[tempCardIndex[i]].position, "time", cardMoveTime));
            cardMoveSound.Play();
            if (i < tempCardIndex.Length - 1)
            {
                // Each start after the first is 0.2 s after the previous one, and cardMoveTime is
                // awaited after the last; e.g. five cards start at 0 to 0.8 s and the coroutine
                // ends about 2.3 s in.
                yield return new WaitForSeconds(delayTime);
            }
        }

        yield return new WaitForSeconds(cardMoveTime);

        yield return null;
    }

    void CheckWaitTime()
    {
        if (waitCheckTime + waitTime < Time.time)
        {
            SetWaitCheckTimeFloatMax();
            // The hint scene uses i_gameState as its index, like the question scene.
            waitScenes[i_gameState].SetActive(true);
        }
    }

    /// <summary>
    /// Performs array.Length swaps of two random positions, which may be the same position.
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
    /// Turns on all prompt effects, restarts the idle timer and enables touch.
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
    /// Turns off the prompt effects and calls the base helpers for the idle timer and touch state
    /// while a result plays.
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
