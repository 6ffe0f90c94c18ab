/*
 * Relays game events to the start, success, fail and end animation objects and runs an idle hint
 * timer. After TimerStart, the timer counts down waitDelayTime. If it runs out before TimerStop or
 * TimerReset, it refills and sends ActionStart to waitActionItem. The hint therefore repeats every
 * waitDelayTime seconds for as long as the timer runs.
 */
using UnityEngine;

public class E301C7_ActionItemPlayer : MonoBehaviour {

	public GameObject startActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject endActionItem;

	public GameObject waitActionItem;
	public float waitDelayTime;

	private bool bTimerStart = false;
	private float limitTime = 0f;
	private int curIndex = 0;
	private int successIndex = 0;
	
	//=================================================================
	// 초기화
	//=================================================================		
	void Start () {
		TimerReset();
	}
	
	//=================================================================
	// 업데이트
	//=================================================================		
	void Update () {
		if (Time.timeScale == 0)
			return;
		
		// Counts down only while running. With waitDelayTime 5, the hint fires about 5 seconds
		// after TimerStart and every 5 seconds after that.
		if (bTimerStart) {
			limitTime -= Time.deltaTime;
			
			if(limitTime < 0) {
				TimerReset();

				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}

	}

	// 올바른 단어에 드로깅 한 경우, 애니메이션 출력
	void SetSuccessStep() {
		successActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 올바르지 않은 단어에 드로깅 한 경우, 애니메이션 출력
	void SetFailStep() {
		failActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 게임 시작, sendMessage 목표물 제작자가 원하는대로
	void GameStart() {
		startActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 성공 함수
	void GameEnd() {
		endActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The index goes only to the start and success items; the fail, end and wait items never
	/// receive it.
	/// </summary>
	void SetIndex(int index) {
		curIndex = index;
		startActionItem.SendMessage ("SetIndex", curIndex, SendMessageOptions.DontRequireReceiver);
		successActionItem.SendMessage ("SetIndex", curIndex, SendMessageOptions.DontRequireReceiver);
	}

	void TimerStart() {
		bTimerStart = true;
	}

	/// <summary>
	/// Stopping also refills the countdown, so the next TimerStart waits a full waitDelayTime.
	/// </summary>
	void TimerStop() {
		bTimerStart = false;
		TimerReset ();
	}

	void TimerReset() {
		limitTime = waitDelayTime;
	}
}
