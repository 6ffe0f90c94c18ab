/*
 * Turns touches into left or right car moves and relays item, step and game-end events between the
 * background manager, the item creator and the action item player, all by SendMessage. Touch input
 * is read only after ActionStart; ActionStop ignores it again and dims the buttons. Items reported
 * by the trigger checker go through CheckTriggerItem, which runs the success or fail path
 * depending on the item's bSuccess flag. GameStart, GameEnd and SetNextStep share curStepIndex,
 * which counts the steps started, up to four.
 */
using UnityEngine;

public class E301C8_ControllerGame : MonoBehaviour 
{
	public Camera cam;
	/// <summary>
	/// The first entry moves the car left. Any other hit on a CollisionBox-tagged object moves it
	/// right. ActionStart and ActionStop change the alpha of every entry.
	/// </summary>
	public GameObject[] button;
	public GameObject backgroundMag;
	public GameObject actionItemPlayer;
	public GameObject gameItemCreator;
	public GameObject touchEff;
	public AudioSource touchEffSound;

	/// <summary>
	/// Filled by isItemClicked and read by CheckProcess, so it holds a valid hit only after
	/// isItemClicked returns true.
	/// </summary>
	RaycastHit hit;

	bool bActionStart;
	GameObject triggerObj;

	/// <summary>
	/// GameStart sends the current value and then increments it. GameEnd sends the value minus one,
	/// which is the step most recently started. For example, the first GameStart sends 0 and leaves
	/// 1, so a later GameEnd sends 0 again.
	/// </summary>
	int curStepIndex;

	void Start () 
	{
		
	}

	void Update () 
	{
		if(!bActionStart)
			return;

		if(Input.touchCount > 0)
		{
			// Only the newest touch is checked, and only on the frame it begins, so a held finger
			// causes a single move.
			if(Input.GetTouch(Input.touchCount - 1).phase == TouchPhase.Began)
			{
				CheckProcess();
			}
		}
	}

	void CheckProcess()
	{
		if(isItemClicked())
		{
			ShowTouchEff(hit.transform.gameObject);
			
			// Any tagged hit that is not the first button counts as a right move, including
			// objects outside the button array.
			if(hit.transform.gameObject == button[0])
			{
				backgroundMag.SendMessage("MoveCarLeft", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				backgroundMag.SendMessage("MoveCarRight", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	bool isItemClicked()
	{
		Ray ray = cam.ScreenPointToRay(Input.GetTouch(Input.touchCount - 1).position);
		
		// Hits farther than 10000 units, or on objects without the CollisionBox tag, do not count
		// as clicks.
		if(Physics.Raycast(ray, out hit, 10000))
		{
			if(hit.transform.CompareTag("CollisionBox"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		return false;
	}

	void CheckTriggerItem(GameObject item)
	{
		triggerObj = item;

		if(triggerObj.GetComponent<E301C8_UIItem>().bSuccess)
		{
			SetSuccessStep();
		}
		else
		{
			SetFailStep();
		}
	}

	void GameStart()
	{
		// No step starts once four have been started.
		if(curStepIndex == 4)
			return;

		actionItemPlayer.SendMessage("SetIndex", curStepIndex++, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("GameStart", SendMessageOptions.DontRequireReceiver);
	}

	void GameEnd()
	{
		actionItemPlayer.SendMessage("SetIndex", curStepIndex - 1, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("GameEnd", SendMessageOptions.DontRequireReceiver);
	}

	void SetSuccessStep()
	{
		int index = triggerObj.GetComponent<E301C8_UIItem>().index;

		triggerObj.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		triggerObj.SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);
		gameItemCreator.SendMessage("SetSuccessIndex", triggerObj, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("SetIndex", index, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
	}

	void SetFailStep()
	{
		// While the background is blinking, further fails are ignored, so one fail cannot be
		// counted twice.
		if(backgroundMag.GetComponent<E301C8_BackgroundManager>().isBlinkMode())
			return;

		triggerObj.SendMessage("SetFail", SendMessageOptions.DontRequireReceiver);
		backgroundMag.SendMessage("SetFailMode", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("SetFailStep", SendMessageOptions.DontRequireReceiver);
	}

	void SetNextStep()
	{
		// Before the fourth step the background enters bonus mode. After the fourth, it restarts
		// and the game ends as completed. GameEnd runs in both cases.
		if(curStepIndex < 4)
		{
			backgroundMag.SendMessage("SetBonusMode", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			backgroundMag.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			TrackPlayerInfo_EnglishLv03.EndGame(true);
		}

		GameEnd();
	}

	void ActionStart()
	{
		bActionStart = true;

		for(int i = 0 ; i < button.Length ; i++)
		{
			// Only alpha changes: 1 when active here, 0.25 in ActionStop.
			Color color = button[i].renderer.material.color;
			color.a = 1;
			button[i].renderer.material.color = color;
		}
	}

	void ActionStop()
	{
		bActionStart = false;

		for(int i = 0 ; i < button.Length ; i++)
		{
			Color color = button[i].renderer.material.color;
			color.a = 0.25f;
			button[i].renderer.material.color = color;
		}
	}

	void ShowTouchEff(GameObject button)
	{
		Vector3 pos = touchEff.transform.position;
		// Only x is taken from the touched button; y, z and rotation come from the touchEff
		// template.
		pos.x = button.transform.position.x;

		GameObject clone = Instantiate(touchEff, pos, touchEff.transform.rotation) as GameObject;
		clone.SetActive(true);
		touchEffSound.Play();
	}
}
