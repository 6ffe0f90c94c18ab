/*
 * Runs a maze choice. Taps are ignored until SetTouchEnable arrives. A correct tap hides every
 * choice and plays actionItem. A wrong tap hides only that choice and plays its failure action.
 * Both disable taps, so another SetTouchEnable is needed before the next choice. While taps are
 * on, waitActionItem repeats every waitItemWaitTime seconds.
 */
using UnityEngine;

public class EscapeMaze_S103_C2 : MonoBehaviour
{
	public GameObject startActionItem; //게임 시작 첫 연출
	public GameObject[] failActionItems; //오답 터치 리액션
	public GameObject actionItem; //정답 터치 리액션
	public GameObject waitActionItem; //일정 시간 클릭이 없을 시 리액션
	public float waitItemWaitTime; //일정 시간
	public GameObject correctAnswer; //정답 자리
	public GameObject[] incorrectAnswers; //오답 자리
	public Camera cam;

	private int index;
	private bool isTouchEnable; //터치 활성화/비활성화
	/// <summary>
	/// Reset only at Start and after each reminder; taps do not move it.
	/// </summary>
	private float checkTime; //일정 시간 클릭 없으면 최면 이펙 예약

	// Use this for initialization
	void Start ()
	{
		SetCheckTimeNow();
		
		// With multi-touch off, a second finger on the screen cannot register as a separate touch.
		Input.multiTouchEnabled = false; //멀티 터치 방지

		if(startActionItem)
		{
			startActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//터치 다운
		if(Input.GetMouseButtonDown(0) && isTouchEnable)
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, 100f))
			{
				//일시 정지 시 터치 무시
				if(Time.timeScale == 0)
					return;

				//정답 선택 시
				if(hit.transform.gameObject == correctAnswer)
				{
					correctAnswer.SetActive(false);
					for(int i=0; i<incorrectAnswers.Length; i++)
					{
						incorrectAnswers[i].SetActive(false);
					}

					//성공 리액션
					if(actionItem)
					{
						actionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
					}

					//터치 불가능하게
					SetTouchDisable();
				}
				else
				{
					//오답 선택 시 오브젝트 찾기
					for(index = 0; index < incorrectAnswers.Length; index++)
					{						
						if(hit.transform.gameObject == incorrectAnswers[index])
						{
							incorrectAnswers[index].SetActive(false);

							// An empty slot is skipped, yet the choice is still hidden and taps
							// still lock.
							if(failActionItems[index])
							{
								failActionItems[index].SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
							}

							//터치 불가능하게
							SetTouchDisable();

							break;
						}
					}
				}
			}
		}


		//순서대로 기다리다가 일정 시간 이상 클릭이 없으면 리액션 실행
		if(isTouchEnable == true && checkTime + waitItemWaitTime <= Time.time)
		{
			SetCheckTimeNow();

			if(waitActionItem)
			{
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
			}
		}
	}

	//터치 활성화, 비활성화
	void SetTouchEnable()
	{
		isTouchEnable = true;
	}
	
	void SetTouchDisable()
	{
		isTouchEnable = false;
	}

	void SetCheckTimeNow()
	{
		checkTime = Time.time;
	}
}
