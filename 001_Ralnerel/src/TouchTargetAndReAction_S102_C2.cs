/*
 * Spawns copies of gimmick and sends each one ActionStart. This happens when touchTarget is tapped
 * while taps are enabled, and, once SetIsWaitBegin arrives, every waitTime seconds. SetTouchEnable
 * and SetTouchDiable switch the tap path. The template is shown in Start and hidden in OnDisable.
 */
using UnityEngine;

public class TouchTargetAndReAction_S102_C2 : MonoBehaviour {

	public GameObject touchTarget;
	public GameObject gimmick;
	public float waitTime;
	public Camera cam;

	private bool isTouchEnable;
	private bool isWaitBegin;
	private float checkTime;

	// Use this for initialization
	void Start () {
		gimmick.SetActive(true);
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0) && isTouchEnable)
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, 100f))
			{
				//일시 정지 시 터치 무시
				if(Time.timeScale == 0)
					return;

				if(hit.transform.gameObject == touchTarget)
					GimmickPlay();
			}
		}

		// With checkTime still 0, the first timed spawn comes as soon as Time.time reaches
		// waitTime. After that, GimmickPlay resets checkTime on each spawn, giving one spawn every
		// waitTime seconds.
		if(isWaitBegin == true && waitTime + checkTime <= Time.time)
		{
			GimmickPlay();
		}
	}

	//터치 활성화, 비활성화
	void SetTouchEnable ()
	{
		isTouchEnable = true;
	}

	void SetTouchDiable ()
	{
		isTouchEnable = false;
	}

	void SetCheckTimeNow ()
	{
		checkTime = Time.time;
	}

	void SetIsWaitBegin ()
	{
		isWaitBegin = true;
	}

	//이펙 생성
	void GimmickPlay ()
	{
		// While the timer runs, a tap also restarts the interval.
		if(isWaitBegin == true)
			SetCheckTimeNow();

		// The copy takes the template's active state, so gimmick must be active when a copy is
		// made.
		GameObject temp = Instantiate(gimmick) as GameObject;
		temp.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
	}

	void OnDisable ()
	{
		gimmick.SetActive(false);
	}
}
