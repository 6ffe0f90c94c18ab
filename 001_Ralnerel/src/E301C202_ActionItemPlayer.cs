using UnityEngine;

public class E301C202_ActionItemPlayer : MonoBehaviour {

	public GameObject startActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;

	public float waitDelayTime;
	
	private bool bTimerStart;
	private float limitTime;
	private int successIndex;
	
	private void Start()
	{
		TimerReset();
	}
	
	private void Update()
	{
		if(bTimerStart)
		{
			limitTime -= Time.deltaTime;
			
			// 일정 시간 지나면 정답 모션
			if(limitTime < 0)
			{
				TimerReset();
				
				waitActionItem.SendMessage("SetIndex", successIndex, SendMessageOptions.DontRequireReceiver);
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// 정답 처리
	/// </summary>
	private void SetSuccessStep()
	{
		successActionItem.SendMessage("SetIndex", successIndex, SendMessageOptions.DontRequireReceiver);
		successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
	}

	/// <summary>
	/// 오답 처리
	/// </summary>
	private void SetFailStep()
	{
		failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 게임 시작
	/// </summary>
	private void GameStart()
	{
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 게임 종료
	/// </summary>
	private void GameEnd()
	{
		endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 정답 인덱스 세팅
	/// </summary>
	/// <param name="index">정답 인덱스( 카테고리 인덱스 + 랜덤 인덱스 )</param>
	private void SetIndex(int index)
	{
		successIndex = index;
	}

	/// <summary>
	/// 타이머 시작
	/// </summary>
	private void TimerStart()
	{
		bTimerStart = true;
	}

	/// <summary>
	/// 타이머 정지
	/// </summary>
	private void TimerStop()
	{
		bTimerStart = false;
		TimerReset();
	}

	/// <summary>
	/// 타이머 리셋
	/// </summary>
	private void TimerReset()
	{
		limitTime = waitDelayTime;
	}
	
	/// <summary>
	/// testMethod
	/// </summary>
	private void SetState()
	{
		
	}
}
