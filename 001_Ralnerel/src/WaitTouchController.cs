/*
 * Waits for a click or tap on waitTouch and runs a hint timer. Once started, Update raycasts from
 * cam on each press. A hit on waitTouch hides it and messages successActionItem. Whenever
 * limitTime drops below zero, it resets to waitDelayTime, waitActionItem is messaged and guide is
 * shown.
 */
using UnityEngine;

public class WaitTouchController : MonoBehaviour {

	public Camera cam;
	Ray ray;
	RaycastHit hit;
	public GameObject waitTouch;
	public GameObject guide;
	public GameObject waitActionItem;
	public GameObject successActionItem;

	public float waitDelayTime;
	private float limitTime;

	public bool initInStart = true;
	private bool bActionStart;
	// Use this for initialization
	void Start () {
		if (initInStart)
			Init ();
	}

	void Init()
	{
		if (guide) guide.SetActive (true);

		ActionStart ();
	}

	void ActionStart()
	{
		bActionStart = true;
	}

	// Update is called once per frame
	void Update () {
		if (!bActionStart) return;

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit))
			{
				// Presses are ignored while timeScale is zero.
				if (Time.timeScale == 0f) return;
				if (hit.transform.gameObject == waitTouch)
				{
					limitTime = waitDelayTime;
					waitTouch.SetActive(false);
					successActionItem.SendMessage("ActionStart");
				}
			}
		}

		limitTime -= Time.deltaTime;
		if (limitTime < 0)
		{
			limitTime = waitDelayTime;
			waitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			if (guide) guide.SetActive (true);
		}
	}
}
