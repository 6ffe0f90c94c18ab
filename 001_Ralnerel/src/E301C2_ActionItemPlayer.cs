using UnityEngine;

public class E301C2_ActionItemPlayer : MonoBehaviour {

	public GameObject startActionItem;	
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;

	public float waitDelayTime;
	
	private bool bTimerStart = false;
	private float limitTime;
	private int curIndex = 0;
	private int successIndex;

	// Use this for initialization
	void Start () {
		TimerReset();
	}
	
	// Update is called once per frame
	void Update () {
		if(bTimerStart == true)
		{
			limitTime -= Time.deltaTime;
			if(limitTime < 0.0f)
			{
				TimerReset();
	
				// 게임이 일정 시간 동안 입력이 없을 때 대기 액션을 알림
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	// 게임 성공시 실행되는 구문
	void SetSuccessStep()
	{
		curIndex++;
		// 성공 액션에 인덱스 전달
		successActionItem.SendMessage("SetIndex", successIndex, SendMessageOptions.DontRequireReceiver);
		successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	// 게임 실패시 실행되는 구문
	void SetFailStep()
	{
		failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void GameStart()
	{
		startActionItem.SendMessage("SetIndex", curIndex, SendMessageOptions.DontRequireReceiver);
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void GameEnd()
	{
		endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void SetIndex(int index)
	{
		successIndex = index;
	}
	
	// 타이머 시작
	void TimerStart()
	{
		bTimerStart = true;
	}
	
	// 타이머 중지
	void TimerStop()
	{
		bTimerStart = false;
		TimerReset();
	}
	
	// 타이머 리셋
	void TimerReset()
	{
		limitTime = waitDelayTime;
	}
}
