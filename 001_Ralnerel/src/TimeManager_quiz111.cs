/*
 * Counts down the answer time by hiding one time icon per second, with ticking sounds. When two
 * icons are left, the question is replayed and the countdown pauses. Once the icons are used up
 * after that replay, it reports a timeout. RefillTimeBar resets the icons and both flags before
 * each question.
 */
using UnityEngine;

public class TimeManager_quiz111 : MonoBehaviour {
	public GameController_quiz111 gc;
	public QuestionManager_quiz111 questionMng;

	public GameObject[] timeIcon;
	public GameObject clockSound;
	public GameObject clockSpeedUpSound;
	public GameObject clockEndSound;
	public GameObject clockEndSound2;


	bool dontStartTimer;
	bool attentionTimer;
	/// <summary>
	/// The index of the last visible icon; it starts at timeIcon.Length - 1.
	/// </summary>
	int iter;
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Init(){
		iter = timeIcon.Length - 1;
		dontStartTimer = false;
		attentionTimer = (false);
		questionMng.SetAttentionTimer (false);
		foreach(GameObject go in timeIcon){
			go.SetActive(true);
		}
	}

	public void RefillTimeBar(){
		Init ();
	}

	void StartTimer(){
		// Ignored if the countdown is already running or if a card has been picked since the last
		// refill.
		if(!IsInvoking("MinusTimeBar") && !dontStartTimer){
			InvokeRepeating ("MinusTimeBar", 1, 1);
		}
	}

	public void StopTimer(){
		if(IsInvoking("MinusTimeBar")) {
			CancelInvoke("MinusTimeBar");
		}
	}

	public void DontStartTimerSet(){
		dontStartTimer = true;
	}

	void MinusTimeBar(){
		// With five icons, ticks hide icons 4 and 3, leaving iter = 2. The next tick replays the
		// question and stops instead. After a restart, icons 2, 1 and 0 go, and the tick after
		// that, at iter = -1, is the timeout.
		if(iter == 2 && !attentionTimer){
			gc.ReActionQuestion();
			StopTimer();
			attentionTimer = true;
			questionMng.SetAttentionTimer(true);
		} else if(iter < 0 && attentionTimer){
			clockEndSound.SetActive(true);
			clockEndSound2.SetActive (true);
			gc.TimeOverFail();
			StopTimer();
		} else {
			ActionMinusTimeBar();
		}
	}

	void ActionMinusTimeBar(){
		// Hides the icon and then decrements. Ticks that leave iter at 2 or more play the normal
		// clock sound; ticks that leave it below 2 play the faster one.
		if(timeIcon[iter].gameObject && iter >=0){
			timeIcon[iter--].SetActive(false);
			if(iter >= 2){
				clockSound.SetActive(true);
			}else{
				clockSpeedUpSound.SetActive(true);
			}
		}
	}
}
