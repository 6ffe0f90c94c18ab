/*
 * Runs a single drawing round with an idle reminder. Presses that start on drawPlane begin a
 * stroke, and each release over it counts the stroke and plays reactionItem. Once drawNum strokes
 * are done and drawTime has passed since startTime, actionItem plays once. The reminder is off
 * until the first stroke begins; after that, waitActionItem plays every waitTime seconds while no
 * stroke is in progress.
 */
using UnityEngine;

public class DrawGameCon_S102_C3 : MonoBehaviour
{
	public int drawNum; //드로잉 횟수
	public Camera cam;
	public float drawTime; //드로잉 총 시간
	public GameObject drawPlane; //터치 이벤트 자리
	public GameObject startActionItem; //나타나고 3초 내외로 있을 연출
	public GameObject actionItem; //드래그 액션 끝나고 붕 하고 뜨는 이펙
	public GameObject waitActionItem; //기다릴 때 나오는 리액션
	public float waitTime; //기다릴 시간, xx초 동안 터치가 없으면 당장 터치 독촉 연출 나감
	public GameObject reactionItem; //그림 그릴 때마다 연출 나감

	/// <summary>
	/// Stays 0 until SetStartTimeNow arrives, so drawTime otherwise counts from time 0.
	/// </summary>
	private float startTime; //게임 시작 시간 잼
	private float checkTime; //기다릴 시간 잼
	private int drawCnt; //그리기 횟수
	private Ray ray;
	private RaycastHit hit;
	private string state = "step01";
	private string touchState = "wait";

	void Start()
	{
		startActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver); //첫 이펙
	}

	void Update ()
	{
		//터치 다운 드래그 시작
		if(Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100f))
			{
				//일시 정지 시 터치 무시
				if(Time.timeScale == 0)
					return;
				
				if(hit.transform.gameObject == drawPlane && touchState == "wait")
				{
					touchState = "draw";

					// Starting a stroke restarts the idle timer and makes checkTime non-zero,
					// which turns the reminder on.
					SetCheckTimeNow();
				}
			}
		}
		
		//터치 업, 드래그 중일 때
		if(Input.GetMouseButtonUp(0) && touchState == "draw")
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100f))
			{
				//일시 정지 시 터치 무시
				if(Time.timeScale == 0)
					return;
				
				if(hit.transform.gameObject == drawPlane)
				{
					//그리기 횟수 증가
					drawCnt = drawCnt + 1;
					
					//그리다가 터치 업 되었으므로 리액션 실행
					reactionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
				}
			}
			touchState = "wait";
		}
		
		//ie에서 어떤 이펙 끝났는지 체크
		StateCheck();
	}
	
	//현재 어떤 턴인지 체크, waitTime 뙇 끝나면 기다림 리액션 실행
	void StateCheck ()
	{
		//1턴이고, 주어진 횟수 전부 다 채웠고, 드로잉 끝나고 난 후 일정시간 지났을 경우
		if(state == "step01" && drawCnt >= drawNum && drawTime + startTime <= Time.time)
		{
			actionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
			state = "step01_done"; //1턴 이제 그만 실행
		}

		//일정시간 아무 터치도 없는 경우
		if(touchState == "wait" && checkTime != 0 && checkTime + waitTime <= Time.time)
		{
			SetCheckTimeNow();
			
			waitActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
		}
	}

	void SetState (string s)
	{
		state = s;
	}

	//게임 시작 시간 설정
	void SetStartTimeNow ()
	{
		startTime = Time.time;
	}

	//리액션이 진행 안 할 때마다 체크
	void SetCheckTimeNow ()
	{
		checkTime = Time.time;
	}
}
