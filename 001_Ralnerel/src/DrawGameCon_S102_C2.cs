/*
 * Runs a two-phase drawing game on a string state. A press on drawPlane starts a stroke, and
 * releasing over the plane counts it; in step01 each counted stroke plays reactionItem. After
 * drawNum strokes and drawTime01 seconds from Start, middleActionItem plays and the state stops at
 * step01_done. Step02 starts only when SetState sets it. In step02, presses on drawPlane push back
 * a drawTime02 idle timeout, and either that timeout or a tap on triggerNextScene plays actionItem
 * once.
 */
using UnityEngine;

public class DrawGameCon_S102_C2 : MonoBehaviour {
	
	public int drawNum;
	public Camera cam;
	public float drawTime01;
	public float drawTime02;
	public GameObject drawPlane;
	public GameObject startActionItem;
	public GameObject middleActionItem;
	public GameObject actionItem;
	public GameObject waitActionItem;
	public GameObject reactionItem;
	public GameObject triggerNextScene;

	/// <summary>
	/// Set at Start, on entering step02 and, in step02, on every press on drawPlane; both phase
	/// timers count from it.
	/// </summary>
	private float checkTime; //리액션이 진행 안 할 때마다 체크
	private int drawCnt; //그리기 횟수
	private Ray ray;
	private RaycastHit hit;
	private string state = "step01";
	/// <summary>
	/// Either "wait" or "draw"; only a press that begins on drawPlane switches it to "draw".
	/// </summary>
	private string touchState = "wait";

	void Start()
	{
		SetCheckTimeNow();
		startActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver); //첫 이펙
	}

	void Update()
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
				
				//이펙 끝나고 드래그 진행중이고
				if(hit.transform.gameObject == drawPlane && touchState == "wait")
				{
					touchState = "draw";
				}

				//이펙 끝나고 step2 진행중이면
				//마지막 이펙 동안 리액션이 진행되지 않게
				if(hit.transform.gameObject == drawPlane && state == "step02")
				{
					SetCheckTimeNow();
				}

				if(hit.transform.gameObject == triggerNextScene && state == "step02")
				{
					actionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
					// Leaving step02 makes sure actionItem cannot be triggered a second time by
					// StateCheck.
					state = "step02_done"; //다음 넘어가기 힌팅 애니메이션 끝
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
					if(state == "step01")
						reactionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
				}
			}
			// A release off the plane ends the stroke without counting it. A paused release
			// returns early and keeps "draw".
			touchState = "wait";
		}

		//ie에서 어떤 이펙 끝났는지 체크
		StateCheck();		
	}

	//현재 어떤 턴인지 체크, 정해진 시간이 끝나면 다음 연출로
	void StateCheck ()
	{
		//1턴이고, 주어진 횟수 전부 다 채웠고, 드로잉 끝나고 난 후 일정시간 지났을 경우
		if(state == "step01" && drawCnt >= drawNum && drawTime01 + checkTime < Time.time)
		{
			//1턴 이펙 종료하고
			if(middleActionItem)
			{
				middleActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
			}

			state = "step01_done"; //1턴 이제 그만 실행
		}
		//2턴이고, 일정시간을 더 지났을 경우
		else if(state == "step02" && drawTime02 + checkTime < Time.time)
		{
			actionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
			state = "step02_done"; //다음 넘어가기 힌팅 애니메이션 끝
		}
	}

	void SetState (string s)
	{
		state = s;
		if(state == "step02")
			SetCheckTimeNow();
	}

	//리액션이 진행 안 할 때마다 체크
	void SetCheckTimeNow ()
	{
		checkTime = Time.time;
	}
}
