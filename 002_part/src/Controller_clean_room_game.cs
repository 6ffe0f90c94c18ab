using UnityEngine;

public class Controller_clean_room_game : MonoBehaviour {
	public GameObject[] successActionItem;
	
	public GameObject startActionItem;					//게임스타트 할 때 나오는 애니메이션
	public GameObject endActionItem;						//게임 끝날 때 나오는 애니메이션

	public float autoEndWaitingTime = 45.0f;				//일정 시간동안 정답 선택 안하면 끝남
	public GameObject dragItem;
	
	private bool bStart;									//게임 시작
	private bool bEnd;										//게임 끝남								
	private int count;										//정답 맞춘 개수
	
	public float limitTime;									//무발동 시 남은 발동 제한 시간
	
	void Start () {
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		limitTime = autoEndWaitingTime;
	}
	
	void Update () {
		if(bEnd) return;
		
		if(count > 0) {
			limitTime -= Time.deltaTime;
			if (limitTime < 0.0f) PlayEndAction();
		}
	}
	
	public void SuccessStep(int index) {
		if(bEnd) return;
	
		count++;
		limitTime = autoEndWaitingTime;
		successActionItem[index].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
		if(count >= successActionItem.Length) PlayEndAction();
	}
	
	public void PlayEndAction () {
		bEnd = true;
		
		dragItem.SendMessage("GameEnd", SendMessageOptions.DontRequireReceiver);
		
		endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
}
