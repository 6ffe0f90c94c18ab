/*
 * Runs quiz blocks in order. SetUpQuizList copies blocks and their quizzes from QuizListManager,
 * NextQuizBlock plays each block's intro, and StartQuiz walks that block's quizzes one by one.
 * Each quiz shows its subject, plays its dialogs, enables touch and starts an answer clock in
 * Update; SuccessQuiz, FailQuiz or a timeout records the result, plays the outcome cutscene and
 * dialog, then calls StartQuiz again. Dialogs and cutscenes are awaited by activating their object
 * and polling each frame until it turns itself off. After the last block, solved counts are summed
 * per medal and saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class e103_QuizManager : MonoBehaviour {

	public float NoiseTime = 0.3f;
	public float WaitTime = 15.0f;//퀴즈 제한 시간
	public float CountTime = 10.0f;
	/// <summary>
	/// Answer-clock thresholds: at RepeatTime the question dialog replays, at CountTime it replays
	/// again and then the buttons bounce and the countdown starts, and at WaitTime the quiz fails.
	/// With the defaults that is 5, 10 and 15 seconds.
	/// </summary>
	public float RepeatTime = 5.0f;
	public float NextQuizTimeGap = 2.0f;
	
	public e103_QuizListManager QuizListManager;
	
	public string Line = "=================================";
	/// <summary>
	/// SetUpQuizList fills these three lists in step, so one BlockIndex selects a block, its
	/// account dialog and its quiz list; Dialog_NextBlock_Array is indexed the same way.
	/// </summary>
	public List<GameObject> QuizBlock_List = new List<GameObject>();
	public List<GameObject> Dialog_BlockAccount_List = new List<GameObject>();
	public GameObject[] Dialog_NextBlock_Array;//블럭별로 음성파일 구분
	
	public List<QuizListClass> Quizs_List = new List<QuizListClass>();
	
	public GameObject Noise;
	public GameObject ButtonController;
	public GameObject TouchManager;
	public GameObject ScoreManager;
	public GameObject TimeCounter;
	
	public GameObject CS_FailQuiz;
	public GameObject CS_SuccessQuiz;
	public GameObject CS_ClearQuiz;
	public GameObject CS_ShowButton;
	
	//퀴즈 진행부 체크용
	private bool isCheckTimeOver = false;
	/// <summary>
	/// Latches so each threshold in Update fires only once per quiz; StopTimeCheck resets them.
	/// </summary>
	private bool isBounce = false;
	private bool isRepeat = false;
	private float CheckTime = 0.0f;
	
	/// <summary>
	/// QuizIndex is advanced at the end of CheckDialogAccount, so while the player answers it
	/// already points one past the current quiz.
	/// </summary>
	public int BlockIndex = 0;
	public GameObject CurrentQuiz;
	public int QuizIndex = 0;
	public e103_Quiz.ExampleType QuizType;
	
	//퀴즈 진행에 필요 데이터들
	public GameObject Dialog_Quiz;
	public GameObject[] Dialog_Success_Array;
	public GameObject[] Dialog_Fail_Array;
	
	public string Lines = "================================";
	public GameObject QuizSubject;
	public GameObject[] ExampleImage;
	
	public List<int> MedalID_List = new List<int>();
	public List<int> SolvedCount_List = new List<int>();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isCheckTimeOver)
		{
			// CheckTime only grows while isCheckTimeOver is set, and RepeatQuizCoroutine clears
			// that flag while the replayed dialog plays, so listening time does not count toward
			// the limit.
			CheckTime += Time.deltaTime;
			if(CheckTime >= RepeatTime && !isRepeat)
			{//Ten Second Left
				isRepeat = true;
				StartCoroutine("RepeatQuizCoroutine");
			}
			
			if(CheckTime >= CountTime && !isBounce)
			{//Five Second Left
				isBounce = true;
				StartCoroutine("RepeatQuizCoroutine");
			}
			
			if(CheckTime >= WaitTime)
			{//Time Finish
				Debug.Log("timeover");
				
				// StopTimeCheck clears isCheckTimeOver, so this branch runs once before the fail
				// sequence begins.
				StopTimeCheck();
				StartCoroutine("FailQuizCoroutine");
			}
		}
	}
	
	/// <summary>
	/// 정답을 누를려는 제한시간을 체크함
	/// 제한시간은 WaitTime
	/// 시간만료치 퀴즈실패
	/// </summary>
	private void StartTimeCheck()
	{
		isCheckTimeOver = true;
	}
	
	/// <summary>
	/// 정답을 누를려는 제한시간을 체크하는것을 종료
	/// 정답을 누르려는 제한시간이 지나기 전에 정답이나 오답을 누른 경우 호출됨
	/// </summary>
	private void StopTimeCheck()
	{
		// Stopping by name works because the coroutine was started by name; this halts a replay in
		// progress, which would otherwise set isCheckTimeOver back to true after the answer.
		StopCoroutine("RepeatQuizCoroutine");
		
		if(Dialog_Quiz.activeSelf)
		{
			Dialog_Quiz.SendMessage("EndCutscene",SendMessageOptions.DontRequireReceiver);
		}
		
		// Audio still playing on objects tagged Player is cut so it does not overlap the result
		// dialogs.
		GameObject[] Player_Array = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject obj in Player_Array)
		{
			if(obj.audio.isPlaying)
			{
				obj.audio.Stop();
			}
		}
		
		isCheckTimeOver = false;
		isBounce = false;
		isRepeat = false;
		CheckTime = 0.0f;
		ButtonController.SendMessage("StopBounceAction",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 정답을 누르는 제한시간이 일정시간이 지나면 가이드 음성을 재생시킴
	/// </summary>
	IEnumerator RepeatQuizCoroutine()
	{
		// Pauses the answer clock while the question is replayed.
		isCheckTimeOver = false;
		
		QuizSubject.SendMessage("QuizDirection",SendMessageOptions.DontRequireReceiver);
		Dialog_Quiz.SetActive(true);
		while(Dialog_Quiz.activeSelf)
		{
			yield return null;
		}
		
		isCheckTimeOver = true;
		
		// isBounce is set only at the CountTime threshold, so the first replay only repeats the
		// question, while the second also starts the bouncing buttons and the countdown.
		if(isBounce)
		{
			ButtonController.SendMessage("StartBounceAction",SendMessageOptions.DontRequireReceiver);
			TimeCounter.SendMessage("StartTimer",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Times the counter coroutine.
	/// </summary>
	IEnumerator TimeCounterCoroutine()
	{
		isCheckTimeOver = false;
		
		QuizSubject.SendMessage("QuizDirection",SendMessageOptions.DontRequireReceiver);
		Dialog_Quiz.SetActive(true);
		while(Dialog_Quiz.activeSelf)
		{
			yield return null;
		}
		
		isCheckTimeOver = true;
		
		if(isBounce)
		{
			ButtonController.SendMessage("StartBounceAction",SendMessageOptions.DontRequireReceiver);
			TimeCounter.SendMessage("StartTimer",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Setups the quiz list.
	/// </summary>
	public void SetUpQuizList()
	{
		// The category list is built before the blocks are read; the lists are cleared so a second
		// call replaces the data instead of appending to it.
		QuizListManager.SetUpCategoryList();
		
		QuizBlock_List.Clear();
		Dialog_BlockAccount_List.Clear();
		Quizs_List.Clear();
		
		QuizBlock_List.AddRange(QuizListManager.GetQuizBlockList());
		
		for(int i = 0; i < QuizBlock_List.Count; i++)
		{
			Dialog_BlockAccount_List.Add(QuizBlock_List[i].GetComponent<e103_QuizBlock>().Dialog_QuizAccount);
			
			List<GameObject> TempBlockQuizList = QuizBlock_List[i].GetComponent<e103_QuizBlock>().GetQuizList();
			
			QuizListClass TempQuizClass = new QuizListClass();
			TempQuizClass.Quizess.AddRange(TempBlockQuizList);
			
			Quizs_List.Add(TempQuizClass);
		}
	}
	
	/// <summary>
	/// Sets the quiz objs.
	/// </summary>
	/// <param name='QuizObj'>
	/// Quiz object.
	/// </param>
	public void SetQuizObjs(GameObject QuizObj)
	{
		// Copies this quiz's dialogs, subject and example images into the manager's fields, which
		// every later step of the quiz reads.
		QuizType = QuizObj.GetComponent<e103_Quiz>().QuizType;
		
		Dialog_Quiz = QuizObj.GetComponent<e103_Quiz>().Dialog_Quiz;
		Dialog_Success_Array = QuizObj.GetComponent<e103_Quiz>().Dialog_Success_Array;
		Dialog_Fail_Array = QuizObj.GetComponent<e103_Quiz>().Dialog_Fail_Array;
		
		// The previous quiz's subject and example images are turned off before their references
		// are replaced, so only the current quiz's objects stay visible.
		if(QuizSubject != null)
		{
			QuizSubject.SetActive(false);
		}
		QuizSubject = QuizObj.GetComponent<e103_Quiz>().QuizSubject;
		
		if(ExampleImage.Length > 0)
		{
			for(int i = 0; i < ExampleImage.Length; i++)
			{
				ExampleImage[i].SetActive(false);
			}
		}
		ExampleImage = 	QuizObj.GetComponent<e103_Quiz>().ExampleImage;
		
		ButtonController.GetComponent<e103_UIButtonController>().SetExampleImg(QuizType,ExampleImage);
	}
	
	/// <summary>
	/// Nexts the quiz block.
	/// </summary>
	public void NextQuizBlock()
	{
		// StartQuiz increments BlockIndex when a block runs out, so reaching the block count means
		// every block has been played.
		if(BlockIndex >= QuizBlock_List.Count)
		{
			Debug.Log("clear");
			
			//플레이어 메달 정보 처리
			List<GameObject> ClearQuizList = new List<GameObject>();
			for(int i = 0; i < Quizs_List.Count; i++)
			{
				for(int j = 0; j < Quizs_List[i].Quizess.Count; j++)
				{
					e103_Quiz TempQuizClass = Quizs_List[i].Quizess[j].GetComponent<e103_Quiz>();
						
					// MedalID_List and SolvedCount_List are parallel: an unseen medal ID is
					// appended with a count of 0, and the second FindIndex returns that new last
					// position. Example: quizzes with medal IDs 7, 7, 9, the first and third
					// solved, give [7, 9] and [1, 1].
					int medalIndex = MedalID_List.FindIndex(delegate(int value){
							return value == TempQuizClass.MedalID;
					});
					
					if(medalIndex < 0)
					{
						MedalID_List.Add(TempQuizClass.MedalID);
						SolvedCount_List.Add(0);
						
						medalIndex = MedalID_List.FindIndex(delegate(int value){
							return value == TempQuizClass.MedalID;
						});
					}
					
					if(TempQuizClass.isSolved == true)
					{
						SolvedCount_List[medalIndex]++;
					}
				}
			}
			
			for(int i = 0; i < MedalID_List.Count; i++)
			{
				EngQuizResultCon.SaveMedalInfo(MedalID_List[i],SolvedCount_List[i]);
			}
			
			CS_ClearQuiz.SetActive(true);
			return;
		}
		StartCoroutine("CheckDialogNext");
	}
	
	/// <summary>
	/// Checks the dialog next.
	/// </summary>
	IEnumerator CheckDialogNext()
	{
		// Plays the intro dialog of the block at BlockIndex and waits until it switches itself
		// off.
		Dialog_NextBlock_Array[BlockIndex].SetActive(true);
		while(Dialog_NextBlock_Array[BlockIndex].activeSelf)
		{
			yield return null;
		}
		StartQuiz();
	}
	
	/// <summary>
	/// Starts the quiz.
	/// </summary>
	public void StartQuiz()
	{
		TimeCounter.SendMessage("HideNumber",SendMessageOptions.DontRequireReceiver);
		// Past the end of this block, the next block is entered through NextQuizBlock, which plays
		// its intro or finishes the run.
		if(QuizIndex >= Quizs_List[BlockIndex].Quizess.Count)
		{
			BlockIndex++;
			QuizIndex = 0;
			NextQuizBlock();
			return;
		}
		StartCoroutine("CheckDialogAccount");
	}
	
	/// <summary>
	/// Checks the dialog account.
	/// </summary>
	IEnumerator CheckDialogAccount()
	{
		// The noise object covers the switch to the new quiz subject for NoiseTime seconds.
		if(Noise != null)
		{
			Noise.SetActive(true);
		}
		
		CurrentQuiz = Quizs_List[BlockIndex].Quizess[QuizIndex];
		SetQuizObjs(CurrentQuiz);
		QuizSubject.SendMessage("ShowImageSubject",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(NoiseTime);
		
		if(Noise != null)
		{
			Noise.SetActive(false);
		}
		
		// The block's account dialog plays only before the first quiz of that block.
		if(QuizIndex == 0)
		{
			Dialog_BlockAccount_List[BlockIndex].SetActive(true);
			while(Dialog_BlockAccount_List[BlockIndex].activeSelf)
			{
				yield return null;
			}
		}
		
		CS_ShowButton.SetActive(true);
		while(CS_ShowButton.activeSelf)
		{
			yield return null;
		}
		
		QuizSubject.SendMessage("QuizDirection",SendMessageOptions.DontRequireReceiver);
		Dialog_Quiz.SetActive(true);
		while(Dialog_Quiz.activeSelf)
		{
			yield return null;
		}
		
		// Touch and the answer clock start only after the question dialog ends, so taps during the
		// dialog are not taken as answers.
		TouchManager.SendMessage("StartTouch",SendMessageOptions.DontRequireReceiver);
		StartTimeCheck();
		QuizIndex++;
	}
	
	/// <summary>
	/// Successs the quiz.
	/// </summary>
	public void SuccessQuiz()
	{
		// isSolved is what NextQuizBlock counts toward medals at the end of the run.
		CurrentQuiz.GetComponent<e103_Quiz>().isSolved = true;
		TimeCounter.SendMessage("StopTimer",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("SuccessQuizCoroutine");
	}
	
	/// <summary>
	/// Successs the quiz coroutine.
	/// </summary>
	IEnumerator SuccessQuizCoroutine()
	{
		EngQuizResultCon.SaveQuizResult(CurrentQuiz.GetComponent<e103_Quiz>().QuizID, true);
		
		TouchManager.SendMessage("StopTouch",SendMessageOptions.DontRequireReceiver);//더블터치같은거 걸러낼려면 필요하다고 한다.
		
		// Stopping the clock here keeps a timeout from also starting FailQuizCoroutine after this
		// answer.
		StopTimeCheck();
		
		// Must run before QuizIndex changes, since SetScoreManager uses it to detect the final
		// quiz.
		SetScoreManager();
		
		CS_SuccessQuiz.SetActive(true);
		while(CS_SuccessQuiz.activeSelf)
		{
			yield return null;
		}
		
		QuizSubject.SendMessage("AnswerDirection",SendMessageOptions.DontRequireReceiver);
		
		// The int form of Random.Range excludes its upper bound, so any index from 0 to Length-1
		// may be chosen; the array must not be empty.
		int RanNum = Random.Range(0,Dialog_Success_Array.Length);
		Dialog_Success_Array[RanNum].SetActive(true);
		while(Dialog_Success_Array[RanNum].activeSelf)
		{
			yield return null;
		}
		
		// After the pause, StartQuiz moves to the next quiz or block.
		yield return new WaitForSeconds(NextQuizTimeGap);
		StartQuiz();
	}
	
	/// <summary>
	/// Faills the quiz.
	/// </summary>
	public void FailQuiz()
	{
		CurrentQuiz.GetComponent<e103_Quiz>().isSolved = false;
		TimeCounter.SendMessage("StopTimer",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("FailQuizCoroutine");
	}
	
	/// <summary>
	/// Faills the quiz coroutine.
	/// </summary>
	IEnumerator FailQuizCoroutine()
	{
		// Reached from FailQuiz and from the timeout in Update; it records a wrong result and then
		// follows the same steps as the success path.
		EngQuizResultCon.SaveQuizResult(CurrentQuiz.GetComponent<e103_Quiz>().QuizID, false);
		
		TouchManager.SendMessage("StopTouch",SendMessageOptions.DontRequireReceiver);//더블터치같은거 걸러낼려면 필요하다고 한다.
		
		StopTimeCheck();
		
		SetScoreManager();
		 
		CS_FailQuiz.SetActive(true);
		while(CS_FailQuiz.activeSelf)
		{
			yield return null;
		}
		
		QuizSubject.SendMessage("AnswerDirection",SendMessageOptions.DontRequireReceiver);
		
		int RanNum = Random.Range(0,Dialog_Fail_Array.Length);
		Dialog_Fail_Array[RanNum].SetActive(true);
		while(Dialog_Fail_Array[RanNum].activeSelf)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(NextQuizTimeGap);
		StartQuiz();
	}
	
	/// <summary>
	/// Sets the score manager.
	/// </summary>
	private void SetScoreManager()
	{
		// Because QuizIndex is already one past the current quiz, this holds only for the final
		// quiz of the final block. Example: last block with 3 quizzes, answering the third,
		// QuizIndex is 3, so LastExampleImg is used.
		if(BlockIndex == Quizs_List.Count-1 && QuizIndex == Quizs_List[BlockIndex].Quizess.Count)
		{
			ScoreManager.GetComponent<e103_ScroeManager>().LastExampleImg(ExampleImage);
		}
		else
		{
			ScoreManager.GetComponent<e103_ScroeManager>().SetExampleImg(ExampleImage);
		}
	}
	
	private void ShowAnswerDirection()
	{
		ScoreManager.SendMessage("ShowAnswerDirection",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Wrapping each block's list in a serializable class lets the inspector show a list of lists.
	/// </summary>
	[System.Serializable]
	public class QuizListClass
	{
		public List<GameObject> Quizess = new List<GameObject>();
	}
}
