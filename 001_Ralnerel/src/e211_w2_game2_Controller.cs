/*
 * Runs a five-round tunnel quiz. MakeQuiz picks, for each round, the tunnel that holds the correct
 * answer. SettingNumber puts numbers on the tunnels, with the current round's number at that
 * tunnel, and touches on items tagged MiniGameItem are checked against it. gameState carries the
 * round and indexes rightAnswerPos, rightScene and the shown number, so it must stay below
 * MaxGameNum whenever SettingNumber or ObjectTouch runs. ActionStart opens input, a correct pick
 * closes it again, and CheckEndGame then chooses between the end sequence and the next round.
 */
using UnityEngine;
using System.Collections;

public class e211_w2_game2_Controller : MonoBehaviour {
	
	public Camera cam;
	private Ray ray;
	private RaycastHit hit;
	
	public GameObject startActionItem;
	public GameObject endActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject waitActionItem;
	public float waitDelayTime;
	/// <summary>
	/// Seconds left before the idle cue plays; it is reset to waitDelayTime on start, on every
	/// touched item and each time the cue fires.
	/// </summary>
	private float limitTime;
	/// <summary>
	/// Input gate: while false, Update ignores touches and the idle timer; ActionStart sets it and
	/// a correct answer clears it.
	/// </summary>
	private bool bActionStart;
	
	public GameObject guide;
	
	public GameObject[] waitObject;
	private GameObject rightObject;
	public GameObject[] tunnelObject;
	public GameObject[] rightScene;
	
	/// <summary>
	/// Per-round index (0 to 2) of the correct tunnel; MakeQuiz replaces whatever the inspector
	/// held.
	/// </summary>
	public int[] rightAnswerPos;
	private GameObject target;
	
	public GameObject startScene;
	
	private int gameState;
	private int MaxGameNum;
	/// <summary>
	/// One-based number shown on each tunnel for the current round, written by SettingNumber.
	/// </summary>
	public int[] gameNumber = new int[3];
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	void Init()
	{
		limitTime = waitDelayTime;
		gameState = 0;
		// MaxGameNum must be set before MakeQuiz, which sizes rightAnswerPos from it.
		MaxGameNum = 5;
		MakeQuiz();
	}
	
	void StartGame()
	{
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void MakeQuiz()
	{
		rightAnswerPos = new int[MaxGameNum];
		for(int i = 0; i < MaxGameNum; i++)
		{
			// Integer Random.Range excludes its upper bound, so each round's answer sits at tunnel
			// 0, 1 or 2.
			rightAnswerPos[i] = Random.Range(0, 3);
		}
	}
	
	void SettingNumber()
	{
		// Collects the four numbers from 1 to 5 other than gameState+1, e.g. gameState 2 gives {1,
		// 2, 4, 5} before the shuffle.
		int[] randomNumbers = new int[4];
		int n = 0;
		for(int i = 0; i < 5; i++)
		{
			if(i != gameState)
			{
				randomNumbers[n] = i+1;
				n++;
			}
		}
		ShuffleArray(randomNumbers);
		
		for(int i = 0; i < tunnelObject.Length; i++)
		{
			// Wrong tunnels read randomNumbers at their own index, so none of them can show the
			// correct number; ShowQuiz takes a zero-based door index, hence the -1.
			if(i != rightAnswerPos[gameState])
			{
				tunnelObject[i].SendMessage("ShowQuiz", randomNumbers[i]-1);
				gameNumber[i] = randomNumbers[i];
			}
			else
			{
				tunnelObject[i].SendMessage("ShowQuiz", gameState);
				gameNumber[i] = gameState+1;
			}
		}
		
		// ObjectTouch compares the touched object against this reference.
		rightObject = tunnelObject[rightAnswerPos[gameState]];
	}
	
	void ShuffleArray(int[] shuffleArray)
	{
		int[] shuffledArray = new int[shuffleArray.Length];
		shuffledArray = shuffleArray;
		{
			int tmp;
			// Swaps each slot with a random slot anywhere in the array, possibly itself, so the
			// caller's array is shuffled in place.
			for (int i=0; i<shuffledArray.Length; i++) {
				tmp = shuffledArray[i];
				int r = Random.Range(0, shuffledArray.Length);
				shuffledArray[i] = shuffledArray[r];
				shuffledArray[r] = tmp;
			}
		}

		for (int i=0; i<shuffleArray.Length; i++) {
			shuffleArray[i] = shuffledArray[i];
		}
	}
	
	void ActionStart()
	{
		limitTime = waitDelayTime;
		bActionStart = true;
		ShowGuide(true);
	}
	
	void ShowGuide(bool show)
	{
		guide.SetActive(show);
		for(int i = 0; i < waitObject.Length; i++)
		{
			waitObject[i].SetActive(show);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!bActionStart)
			return;
		
		if(Input.touchCount > 0)
		{
			for(int i=0; i<Input.touchCount; i++)
			{
				Touch tempTouch = Input.GetTouch(i);
				if(tempTouch.phase == TouchPhase.Began)
				{
					ray = cam.ScreenPointToRay(tempTouch.position);
					if(Physics.Raycast(ray, out hit))
					{
						// While the game is paused this returns from Update, skipping the
						// remaining touches and the idle timer for this frame.
						if(Time.timeScale == 0)
							return;
						if(hit.transform.gameObject.tag =="MiniGameItem")
						{
							target = hit.transform.gameObject;
							ObjectTouch(target);
						}
					}
				}
			}
		}
		
		limitTime -= Time.deltaTime;
		
		// Idle cue: after waitDelayTime seconds without a touched item, the optional wait item
		// plays and the guide reappears.
		if(limitTime < 0)
		{
			limitTime = waitDelayTime;
			if(waitActionItem != null)
			{
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
			guide.SetActive(true);
		}
	}
	
	void ObjectTouch(GameObject obj)
	{
		limitTime = waitDelayTime;
		
		if(obj == rightObject)
		{
			successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			rightScene[rightAnswerPos[gameState]].SetActive(true);
			ShowGuide(false);
			
			bActionStart = false;
			// Advances to the next round; because bActionStart is now false, touches are ignored
			// until ActionStart runs again.
			gameState++;
		}
		else
		{
			failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void StartCheckEndGame()
	{
		StartCoroutine("CheckEndGame");
	}
	
	IEnumerator CheckEndGame()
	{
		yield return new WaitForSeconds(0.0f);
		
		// True once all rounds are won, that is gameState 5 or more.
		if(gameState - MaxGameNum >= 0)
		{
			yield return new WaitForSeconds(0.0f);
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.0f);
		}
		else
		{
			// Otherwise it tells the start, success and optional wait items which round comes
			// next, and shows the start scene again.
			startActionItem.SendMessage("SetIndex", gameState);
			successActionItem.SendMessage("SetIndex", gameState);
			if(waitActionItem != null)
				waitActionItem.SendMessage("SetIndex", gameState);
			startScene.SetActive(true);
		}
	}
	
	public void ITweenMoveTo( GameObject v_obj, Vector3 v_pos, float v_time, float v_delay, string v_fName, GameObject v_fTarget ) 
	{
		// Tweens v_obj to v_pos with a cubic ease and calls the method named v_fName on v_fTarget
		// when the tween finishes.
		iTween.MoveTo( v_obj, iTween.Hash( "position", v_pos, 
										   "time", v_time, 
										   "delay", v_delay, 
										   "easeType", iTween.EaseType.easeInOutCubic, 
										   "oncomplete", v_fName, 
										   "oncompletetarget", v_fTarget ) );
	}
}
