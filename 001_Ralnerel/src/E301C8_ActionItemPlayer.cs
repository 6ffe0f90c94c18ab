/*
 * Relays game events to the start, success, fail and end animation objects, attaching the stored
 * selectedIndex to the start, end and success messages. Its idle timer works like the other action
 * player: after TimerStart, an unbroken waitDelayTime sends ActionStart to waitActionItem and
 * refills the countdown. Time.deltaTime is zero when timeScale is 0, so the countdown also halts
 * during a pause.
 */
using UnityEngine;

public class E301C8_ActionItemPlayer : MonoBehaviour {

	public GameObject startActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject endActionItem;

	public GameObject waitActionItem;
	public float waitDelayTime;

	private int selectedIndex = 0;
	private float limitTime = 0f;
	private bool bTimerStart = false;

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
		if (bTimerStart) {
			limitTime -= Time.deltaTime;
			
			if(limitTime < 0) {
				TimerReset();

				// 게임은 이미 시작한 상태이므로 힌트 아이템만 켜줌.
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// 게임 시작
	void GameStart() {
		// The index is sent first so the start item knows which alphabet to play before
		// ActionStart.
		startActionItem.SendMessage ("SetIndex", selectedIndex, SendMessageOptions.DontRequireReceiver);
		startActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 게임 끝
	void GameEnd() {
		endActionItem.SendMessage ("SetIndex", selectedIndex, SendMessageOptions.DontRequireReceiver);
		endActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 성공
	void SetSuccessStep() {
		successActionItem.SendMessage ("SetIndex", selectedIndex, SendMessageOptions.DontRequireReceiver);
		successActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 실패
	void SetFailStep() {
		failActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	// 알파벳 설정
	void SetIndex(int index) {
		// Only stored here; it reaches the animation items at the next GameStart, GameEnd or
		// SetSuccessStep.
		selectedIndex = index;
	}

	// 타이머 시작
	void TimerStart() {
		bTimerStart = true;
	}

	// 타이머 종료
	void TimerStop() {
		bTimerStart = false;

		TimerReset ();
	}

	// 타이머 유지 초기화
	void TimerReset() {
		limitTime = waitDelayTime;
	}
}
