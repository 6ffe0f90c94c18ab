/*
 * Drives a three-player quiz episode. It gathers quiz process objects from the phonics, voca and
 * sentence type containers and shuffles them into a jagged array with one row per category. It
 * then steps through that array one quiz at a time. Start builds the array, finds the first and
 * final positions, records the first quiz's type and medal ID, and runs the intro coroutine. Each
 * quiz is brought up through the same EngQuizProcessCon call order. Other code calls PlayNextQuiz
 * to advance: a type intro plays when the quiz's parent type changes, solve counts are saved when
 * the medal ID changes, and the last quiz writes scores and shows the end scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EngQuizMainCon : MonoBehaviour {

    public const string itemBackUpFormName = "ItemBackUpForm";
    public const string itemBackDownFormName = "ItemBackDownForm";
    public const string twoButtonFormName = "TwoButtonForm";
    public const string threeButtonFormName = "ThreeButtonForm";
    public const string buttonFormName = "ButtonForm";
    /// <summary>
    /// The sound constants are passed to PlaySound, which looks them up as child names under
    /// soundStorage, so they must match those children exactly.
    /// </summary>
    public const string buttonPressSoundName = "ButtonPressSound";
    public const string correctSoundName = "CorrectSound";
    public const string incorrectSoundName = "IncorrectSound";
    public const string itemBackMoveSoundName = "ItemBackMoveSound";
    public const string missWinSoundName = "MissWinSound";
    public const string newQuizSoundName = "NewQuizSound";
    public const string touchSoundName = "TouchSound";
    public const string whiteNoiseSoundName = "WhiteNoiseSound";

    /// <summary>
    /// Sizes the per-player arrays; digitNumArr holds two entries per player, so 6 for 3 players.
    /// WriteAllPlayerScores reads score indices 0 to 2 directly.
    /// </summary>
    public const int playerNum = 3;

    public GameObject[] playerArr = new GameObject[playerNum];
    public GameObject[] quizBoothLEDArr = new GameObject[playerNum];
    public GameObject[] digitNumArr = new GameObject[playerNum * 2];
    public GameObject[] quizBoothScreenArr = new GameObject[playerNum];
    public GameObject[] buttonArr = new GameObject[playerNum];
    /// <summary>
    /// Index 0 is announced before the first quiz type, 2 before the final type, and 1 before any
    /// other type (see PlayTypeIntroCoroutine).
    /// </summary>
    public GameObject[] sequenceAnnounceSceneArr = new GameObject[3];
    public GameObject[] playerSuccessReactionArr = new GameObject[playerNum];
    public GameObject[] playerFailReactionArr = new GameObject[playerNum];
    public GameObject[] phonicsQuizTypeArr;
    public GameObject[] sentenceQuizTypeArr;
    public GameObject[] vocaQuizTypeArr;
    public GameObject quizScreenLED;
    public GameObject itemBack;
    public GameObject whiteNoiseObj;
    public GameObject questionMark;

    public GameObject transformStorage;
    public GameObject soundStorage;
    public GameObject endScene;


    public int[] playerSelectUIIndexArr = new int[playerNum];
    /// <summary>
    /// Static, so it is set once in Start and other classes can read it without a reference to this
    /// component.
    /// </summary>
    public static string episodeName = null;
    /// <summary>
    /// Parent type object of the quiz last started; PlayNextQuiz compares it with the next quiz's
    /// parent to decide whether a type intro is needed.
    /// </summary>
    protected GameObject lastQuizType;
    /// <summary>
    /// Row picks a category row in quizProcessConArr2D, and col picks a quiz within it. The first
    /// and final pairs are fixed by InitIndexes, while cur moves forward in PlayNextQuiz.
    /// </summary>
    protected int first_row;
    protected int first_col;
    protected int cur_row;
    protected int cur_col;
    protected int final_row;
    protected int final_col;
    /// <summary>
    /// The run of consecutive quizzes sharing one medal ID: solves are counted through
    /// PlusUserSolveCntInMedalID and flushed through SaveMedalInfo when the ID changes or the
    /// episode ends.
    /// </summary>
    protected int lastMedalID;
    protected int userSolveCntInMedalID;

    private enum QuizCategory { phonics, voca, sentence };
    /// <summary>
    /// One row per QuizCategory value, so 3 rows. After the final shuffle in InitQuizProessArr2D, a
    /// row index no longer tells which category the row holds. A row is null when its category has
    /// no quizzes.
    /// </summary>
    protected GameObject[][] quizProcessConArr2D = new GameObject[Enum.GetNames(typeof(QuizCategory)).Length][];

    public int[] playerScoreArr = new int[playerNum];

    void Start()
    {
        
        // Application.loadedLevelName is the name of the scene currently loaded.
        EngQuizMainCon.episodeName = Application.loadedLevelName;
        
        
        // Order matters: InitIndexes scans the finished array, and the lines below read the
        // cur_row and cur_col it sets.
        InitQuizProessArr2D();
        InitIndexes();
        // A quiz's parent object is its type container, which is used here and elsewhere to detect
        // type changes.
        GameObject currentQuizType = quizProcessConArr2D[cur_row][cur_col].transform.parent.gameObject;
        lastQuizType = currentQuizType;
        lastMedalID = quizProcessConArr2D[cur_row][cur_col].GetComponent<EngQuizProcessCon>().medalID;

        StartCoroutine("PlayTypeIntroCoroutine");
    }
	
	void Update () {

	}

    /// <summary>
    /// initiate quizProcessConArr2D
    /// 1.init 1D each types(phonics, voca, sentence)
    /// 2.init each types in 1D to 2D array
    /// 3.init 2D to 1D array using first step as random
    /// </summary>
    void InitQuizProessArr2D()
    {
     
        // ver_jump is where the current type's group begins in the flat row, and hor_jump is the
        // position inside that group.
        int hor_jump = 0;
        int ver_jump = 0;
        int size = 0;

        // 1
        for (int i = 0; i < quizProcessConArr2D.Length; i++)
        {
            // Each case repeats the same steps on its own source array: collect children per type,
            // shuffle, then flatten into one row.
            switch (i)
            {

                case (int)QuizCategory.phonics:
                    GameObject[][] phonicsProcessConArr = new GameObject[phonicsQuizTypeArr.Length][];
                    size = 0;
                    for (int j = 0; j < phonicsProcessConArr.Length; j++)
                    {
                        // Every child of a type object becomes one quiz, and size counts them
                        // across all types: types with 3 and 2 children give size 5.
                        phonicsProcessConArr[j] = new GameObject[phonicsQuizTypeArr[j].transform.childCount];
                        for (int k = 0; k < phonicsProcessConArr[j].Length; k++)
                        {
                            phonicsProcessConArr[j][k] =
                                phonicsQuizTypeArr[j].transform.GetChild(k).gameObject;
                            size++;
                        }
                    }
                    // Quizzes are shuffled within each type and then the types are reordered, so
                    // quizzes of one type stay next to each other in the flattened row.
                    for (int j = 0; j < phonicsProcessConArr.Length; j++)
                    {
                        ShuffleArr<GameObject>(phonicsProcessConArr[j]);
                    }
                    ShuffleArr<GameObject[]>(phonicsProcessConArr);
                    if (size > 0)
                    {
                        quizProcessConArr2D[i] = new GameObject[size];
                        ver_jump = 0;
                        // With groups of 3 and 2, the first group fills slots 0 to 2, ver_jump
                        // becomes 3, and the second group fills slots 3 and 4.
                        for (int j = 0; j < phonicsProcessConArr.Length; j++)
                        {
                            for (int k = 0; k < phonicsProcessConArr[j].Length; k++)
                            {
                                hor_jump = k;
                                quizProcessConArr2D[i][ver_jump + hor_jump] = phonicsProcessConArr[j][k];
                            }
                            ver_jump += phonicsProcessConArr[j].Length;

                        }
                    }
                    else
                    {
                        // A null row marks an empty category; InitIndexes and the row-advance loop
                        // in PlayNextQuiz skip such rows.
                        quizProcessConArr2D[i] = null;
                    }
                    break;
                // Same steps as the phonics case, applied to sentenceQuizTypeArr.
                case (int)QuizCategory.sentence:
                    GameObject[][] sentenceProcessConArr = new GameObject[sentenceQuizTypeArr.Length][];
                    size = 0;
                    for (int j = 0; j < sentenceProcessConArr.Length; j++)
                    {
                        sentenceProcessConArr[j] = new GameObject[sentenceQuizTypeArr[j].transform.childCount];
                        for (int k = 0; k < sentenceProcessConArr[j].Length; k++)
                        {
                            sentenceProcessConArr[j][k] =
                                sentenceQuizTypeArr[j].transform.GetChild(k).gameObject;
                            size++;
                        }
                    }
                    for (int j = 0; j < sentenceProcessConArr.Length; j++)
                    {
                        ShuffleArr<GameObject>(sentenceProcessConArr[j]);
                    }
                    ShuffleArr<GameObject[]>(sentenceProcessConArr);
                    if (size > 0)
                    {
                        quizProcessConArr2D[i] = new GameObject[size];
                        ver_jump = 0;
                        for (int j = 0; j < sentenceProcessConArr.Length; j++)
                        {
                            for (int k = 0; k < sentenceProcessConArr[j].Length; k++)
                            {
                                hor_jump = k;
                                quizProcessConArr2D[i][ver_jump + hor_jump] = sentenceProcessConArr[j][k];
                            }
                            ver_jump += sentenceProcessConArr[j].Length;

                        }
                    }
                    else
                    {
                        quizProcessConArr2D[i] = null;
                    }
                    break;
                // Same steps as the phonics case, applied to vocaQuizTypeArr.
                case (int)QuizCategory.voca:
                    GameObject[][] vocaProcessConArr = new GameObject[vocaQuizTypeArr.Length][];
                    size = 0;
                    for (int j = 0; j < vocaProcessConArr.Length; j++)
                    {
                        vocaProcessConArr[j] = new GameObject[vocaQuizTypeArr[j].transform.childCount];
                        for (int k = 0; k < vocaProcessConArr[j].Length; k++)
                        {
                            vocaProcessConArr[j][k] =
                                vocaQuizTypeArr[j].transform.GetChild(k).gameObject;
                            size++;
                        }
                    }
                    for (int j = 0; j < vocaProcessConArr.Length; j++)
                    {
                        ShuffleArr<GameObject>(vocaProcessConArr[j]);
                    }
                    ShuffleArr<GameObject[]>(vocaProcessConArr);
                    if (size > 0)
                    {
                        quizProcessConArr2D[i] = new GameObject[size];
                        ver_jump = 0;
                        for (int j = 0; j < vocaProcessConArr.Length; j++)
                        {
                            for (int k = 0; k < vocaProcessConArr[j].Length; k++)
                            {
                                hor_jump = k;
                                quizProcessConArr2D[i][ver_jump + hor_jump] = vocaProcessConArr[j][k];
                            }
                            ver_jump += vocaProcessConArr[j].Length;

                        }
                    }
                    else
                    {
                        quizProcessConArr2D[i] = null;
                    }
                    break;

                default:

                    break;

            }


        }
        // 3
        ShuffleArr<GameObject[]>(quizProcessConArr2D);

    }
    
    /// <summary>
    /// initiate cur_row and cur_col
    /// 1.init cur equal to final
    /// 2.init cur equal to first
    /// </summary>
    void InitIndexes()
    {
        // quiz type : final
        for (int i = quizProcessConArr2D.Length - 1; i >= 0; i--)
        {
            // Scanning from the end gives the last slot of the last non-null row: rows [null, 4
            // quizzes, 2 quizzes] give final (2, 1).
            if (quizProcessConArr2D[i] != null)
            {
                final_row = i;
                final_col = quizProcessConArr2D[final_row].Length - 1;
                break;
            }
        }

        // quiz type : first
        for (int i = 0; i < quizProcessConArr2D.Length; i++)
        {
            // Scanning from the start gives the first slot of the first non-null row; for the same
            // example cur and first become (1, 0).
            if (quizProcessConArr2D[i] != null)
            {
                cur_row = i;
                cur_col = 0;
                first_row = i;
                first_col = 0;
                break;
            }
        }

    }

    /// <summary>
    /// Announces a quiz type, plays the white-noise transition, prepares the quiz, shows the type's
    /// own intro scene, and then asks the question.
    /// </summary>
    IEnumerator PlayTypeIntroCoroutine()
    {
        GameObject currentQuizType = quizProcessConArr2D[cur_row][cur_col].transform.parent.gameObject;
        GameObject currentScene;
        // The first match wins: when the first and final quizzes share one type, the scene at
        // index 0 is used.
        if (quizProcessConArr2D[cur_row][cur_col].transform.parent.gameObject ==
                quizProcessConArr2D[first_row][first_col].transform.parent.gameObject)
        {
            currentScene = sequenceAnnounceSceneArr[0];
        }
        else if (quizProcessConArr2D[cur_row][cur_col].transform.parent.gameObject ==
                    quizProcessConArr2D[final_row][final_col].transform.parent.gameObject)
        {
            currentScene = sequenceAnnounceSceneArr[2];
        }
        else
        {
            currentScene = sequenceAnnounceSceneArr[1];
        }
        
        PlaySound(newQuizSoundName);
        currentScene.SetActive(true);
        // Polls each frame, so the coroutine resumes only after something else deactivates the
        // announce scene.
        while (currentScene.activeSelf)
        {
            yield return null;
        }
        quizProcessConArr2D[cur_row][cur_col].SetActive(true);
        EngQuizProcessCon currentCon = quizProcessConArr2D[cur_row][cur_col].GetComponent<EngQuizProcessCon>();
        // Yielding the started coroutine waits for TranslateScreen's one second of white noise
        // before items are generated.
        yield return StartCoroutine("TranslateScreen");
        
        // The same call order as PlayQuiz, except that the type intro scene runs between ShowItems
        // and AskQuestion.
        currentCon.GenerateAnswerItem();
        currentCon.GenerateUIItem();
        currentCon.SetAnswers();
        currentCon.PlaceItems();
        currentCon.ShowItems();
        currentScene = currentQuizType.GetComponent<EngQuizTypeCon>().typeIntroScene;
        currentScene.SetActive(true);
        while (currentScene.activeSelf)
        {
            yield return null;
        }
        currentCon.AskQuestion();
    }

    /// <summary>
    /// Used when the next quiz has the same type as the last one, so it runs with no announcement
    /// and no white noise.
    /// </summary>
    private void PlayQuiz()
    {
        quizProcessConArr2D[cur_row][cur_col].SetActive(true);
        EngQuizProcessCon engQuizProcessCon = quizProcessConArr2D[cur_row][cur_col].GetComponent<EngQuizProcessCon>();
        engQuizProcessCon.GenerateAnswerItem();
        engQuizProcessCon.GenerateUIItem();
        engQuizProcessCon.SetAnswers();
        engQuizProcessCon.PlaceItems();
        engQuizProcessCon.ShowItems();
        engQuizProcessCon.AskQuestion();
    }

    IEnumerator TranslateScreen()
    {
        PlaySound(whiteNoiseSoundName);
        whiteNoiseObj.SetActive(true);
        yield return new WaitForSeconds(1f);
        whiteNoiseObj.SetActive(false);
    }

    /// <summary>
    /// Performs arr.Length swaps of two indices drawn from 0 to Length - 1, since Random.Range
    /// excludes the int maximum. A pair can coincide, which leaves the array unchanged for that
    /// step. An empty array is left as is.
    /// </summary>
    public static void ShuffleArr<T>(T[] arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            int firstRnd = UnityEngine.Random.Range(0, arr.Length);
            int secondRnd = UnityEngine.Random.Range(0, arr.Length);
            T temp = arr[firstRnd];
            arr[firstRnd] = arr[secondRnd];
            arr[secondRnd] = temp;
        }
    }

    /// <summary>
    /// The same random-swap routine applied to a List.
    /// </summary>
    public static void ShfflerArr<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int firstRnd = UnityEngine.Random.Range(0, list.Count);
            int secondRnd = UnityEngine.Random.Range(0, list.Count);
            T temp = list[firstRnd];
            list[firstRnd] = list[secondRnd];
            list[secondRnd] = temp;
        }
    }
    public void PlaySound(string soundName)
    {
        // FindChild searches only direct children of soundStorage, and .audio returns that child's
        // AudioSource component.
        AudioSource audioSource = soundStorage.transform.FindChild(soundName).audio;

        audioSource.Play();
    }

    public void PlayNextQuiz()
    {
        // The finished quiz is hidden before any branch runs, so a new quiz never shows alongside
        // it.
        quizProcessConArr2D[cur_row][cur_col].SetActive(false);
        if (IsLastQuiz())
        {
            // The final medal group is flushed here, because no later medal change will trigger a
            // save.
            EngQuizResultCon.SaveMedalInfo(lastMedalID, userSolveCntInMedalID);
            userSolveCntInMedalID = 0;
            lastMedalID = 0;
            WriteAllPlayerScores();
            endScene.SetActive(true);
            // Deactivating this object also stops any coroutine still running on it.
            this.gameObject.SetActive(false);
        }
        else
        {
            // Example: a row of length 4 with cur_col 3 reaches 4, so cur_col resets to 0 and
            // cur_row moves on past null rows. Because the current position is not final, a later
            // non-null row exists.
            cur_col++;
            if (cur_col == quizProcessConArr2D[cur_row].Length)
            {
                cur_col = 0;
                cur_row++;
                while (quizProcessConArr2D[cur_row] == null)
                {
                    cur_row++;
                }
            }

            int currentMedalID = quizProcessConArr2D[cur_row][cur_col].GetComponent<EngQuizProcessCon>().medalID;

            // A new medal ID closes the previous run: its count is saved and counting restarts for
            // the new ID.
            if (lastMedalID != currentMedalID)
            {
                EngQuizResultCon.SaveMedalInfo(lastMedalID, userSolveCntInMedalID);
                userSolveCntInMedalID = 0;
                lastMedalID = currentMedalID;
            }


            GameObject currentQuizType = quizProcessConArr2D[cur_row][cur_col].transform.parent.gameObject;
            // A type change leads to the full intro sequence; otherwise the quiz starts directly.
            if (lastQuizType != currentQuizType)
            {
                lastQuizType = currentQuizType;
                StartCoroutine("PlayTypeIntroCoroutine");
            }
            else
            {
                PlayQuiz();
            }
        }
    }

    public bool IsLastQuiz()
    {
        if (cur_row == final_row && cur_col == final_col)
        {
            return true;
        }
        return false;
    }

    public void PlusUserSolveCntInMedalID()
    {
        userSolveCntInMedalID++;
    }

    /// <summary>
    /// Matches Comparison&lt;GameObject&gt;, so it can be passed to List.Sort or Array.Sort to
    /// order objects by name.
    /// </summary>
    public static int CompareGameObjName(GameObject x, GameObject y)
    {
        return x.name.CompareTo(y.name);
    }

    protected void WriteAllPlayerScores()
    {

        // Scores are stored in player index order, 0 to 2, under separate keys.
        PlayerPrefs.SetInt("userWin", playerScoreArr[0]);
        PlayerPrefs.SetInt("bennyWin", playerScoreArr[1]);
        PlayerPrefs.SetInt("ticoWin", playerScoreArr[2]);
        // PlayerPrefs.Save writes the pending values to storage immediately.
        PlayerPrefs.Save();

      
    }


}
