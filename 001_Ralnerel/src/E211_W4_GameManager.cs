/*
 * Drives touch input for the stage. After GameStart, Update counts idle time, and once it reaches
 * fHintWaitTime, it asks the dialog manager for a hint and the touch-effect manager for the hand
 * guide. A new touch, or a mouse click in the editor, raycasts from TouchCamera and sends
 * SelectObj to a hit object whose tag contains strTouchObjTag. Drag and release go to TouchDrag
 * and TouchEnd, and GameStop turns input off.
 */
using UnityEngine;

public class e211_W4_GameManager : MonoBehaviour {

	public GameObject DialogManager;

	public GameObject TouchEffManager;

	public bool isGuide;
	public bool isClear;

	public Camera TouchCamera;
	public bool isTouchEnable;
	Touch CurrentTouch;

	public bool isDrag;
	public GameObject HitObj;

	public float fHintWaitTime = 10f;
	/// <summary>
	/// This is reset to 0.1 after a hint, so the next hint comes about fHintWaitTime seconds later;
	/// a touch resets it to 0.
	/// </summary>
	float fWait_Time = 0.1f;

	public string o___________o2 = "------------------------";

	public string strTouchObjTag = "TouchAble";

	// Use this for initialization
	void Start () {
	
	}

	public void GameStart()
	{
		isTouchEnable = true;

		isDrag = false;
		HitObj = null;

		isClear = false;

		fWait_Time = 0f;
	}

	public void GameStop()
	{
		isTouchEnable = false;

		isDrag = false;
		HitObj = null;
	}

	void Update () {

		// The timeScale check stops hints and input while time is paused at 0.
		if(isTouchEnable&&(Time.timeScale > 0f))
		{
			if(fWait_Time >= fHintWaitTime)
			{
				fWait_Time = 0.1f;

				if(DialogManager != null)
				{
					DialogManager.SendMessage("Play_CS_Hints", SendMessageOptions.DontRequireReceiver);
				}

				if(TouchEffManager != null)
				{
					TouchEffManager.SendMessage("ShowTouchHandEff", SendMessageOptions.DontRequireReceiver);
				}
			}

			fWait_Time += Time.deltaTime;

			if(!Application.isEditor && 0 < Input.touchCount)
			{
				
				// Only the newest touch is checked for a fresh press.
				if(Input.touches[Input.touchCount-1].phase.Equals(TouchPhase.Began))
				{
					TouchCheck(Input.touches[Input.touchCount-1].position);
				}
			}
			else if(Application.isEditor && Input.GetMouseButtonDown(0))
			{
				TouchCheck(Input.mousePosition);
			}
			
			if(!Application.isEditor)
			{
				for(int i = 0; i < Input.touchCount; i++)
				{
					if(Input.touches[i].fingerId == CurrentTouch.fingerId)
					{
						if(Input.touches[i].phase.Equals(TouchPhase.Moved))
						{
							TouchDrag(Input.touches[i].position);
						}
						break;
					}
				}
			}
			else if(Application.isEditor && Input.GetMouseButton(0))
			{
				TouchDrag(Input.mousePosition);
			}
			
			if(!Application.isEditor)
			{
				for(int i = 0; i < Input.touchCount; i++)
				{
					if(Input.touches[i].fingerId == CurrentTouch.fingerId)
					{
						if(Input.touches[i].phase.Equals(TouchPhase.Ended)
						   || Input.touches[i].phase.Equals(TouchPhase.Canceled))
						{
							TouchEnd();
						}
						break;
					}
				}
			}
			else if(Application.isEditor && Input.GetMouseButtonUp(0))
			{
				TouchEnd();
			}
		}
	}

	void TouchCheck(Vector3 TouchPos)
	{
		// A press is ignored while isDrag is set. Each accepted press clears HitObj, hides the
		// hand guide and restarts the hint timer even when the ray hits nothing.
		if(isDrag==false)
		{
			if(TouchEffManager != null)
			{
				TouchEffManager.SendMessage("HideTouchHandEff", SendMessageOptions.DontRequireReceiver);
			}

			Ray ray = TouchCamera.ScreenPointToRay(TouchPos);
			RaycastHit hit;

			HitObj = null;

			fWait_Time = 0f;

			if(Physics.Raycast(ray, out hit, Mathf.Infinity) == true)
			{
				Debug.Log(hit.collider.gameObject.name);
				if(hit.collider.gameObject.tag.Contains(strTouchObjTag))
				{
					hit.collider.gameObject.SendMessage("SelectObj", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	void TouchDrag(Vector3 TouchPos)
	{

	}

	void TouchEnd()
	{

	}
}
