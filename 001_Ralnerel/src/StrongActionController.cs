/*
 * Plays an emphasis animation on target. ShowStrongAction places the target at an offset from this
 * object. Each cycle nudges the target up and shrinks it to 0.7, spawns a copy of effObj at its
 * position and restarts half a second later. From the second cycle on, the controller broadcasts
 * ON_MainScene_Recommend once and treats the next click or touch as the signal to hide everything.
 */
using UnityEngine;

public class StrongActionController : MonoBehaviour
{
	public GameObject target;
	public GameObject effObj;
	public GameObject EffCamera;

	Vector3 defaultPos = Vector3.zero;
	bool isTouchAble;
	int loopCount = 0;
	
	Vector3 vScale = new Vector3(0.7f, 0.7f, 0.7f);

	public void ShowStrongAction(Vector3 vPos)
	{
		EffCamera.SetActive(true);

		loopCount = 0;
		// World position of the target is the offset plus this object's position.
		defaultPos = vPos + transform.position;
		target.SetActive (true);
		StartStrongAction ();
	}
	
	void StartStrongAction()
	{
		// Stops the tweens still running so that the restart doesn't stack a second set.
		iTween.Stop (target);
		target.transform.position = defaultPos;
		target.transform.localScale = Vector3.one;

		// After a 0.5 s delay, moves the target up by 0.01 on y; on completion iTween calls
		// LoopStrongAction by name on this object.
		iTween.MoveTo(target, iTween.Hash(
			"y", defaultPos.y + 0.01f,
			"time", 0.5f,
			"delay", 0.5f,
			"easetype", iTween.EaseType.easeOutQuad,
			"islocal", true,
			"oncomplete", "LoopStrongAction",
			"oncompletetarget", this.gameObject));

		iTween.ScaleTo(target, iTween.Hash(
			"scale", vScale,
			"time", 0.5f,
			"delay", 0.5f,
			"easetype", iTween.EaseType.easeOutQuad));
	}

	void LoopStrongAction()
	{
		GameObject obj = Object.Instantiate (effObj) as GameObject;
		obj.transform.parent = transform;
		obj.transform.position = target.transform.position;
		obj.SetActive (true);
		
		Invoke("StartStrongAction", 0.5f);

		loopCount++;
		// Reached on the second cycle and every later one, but isTouchAble makes EndStrongAction
		// broadcast only once until the animation is hidden.
		if(loopCount >= 2)
		{
			EndStrongAction();
		}	
	}

	void EndStrongAction()
	{		
		if (isTouchAble == false)
			Messenger.Broadcast ("ON_MainScene_Recommend");

		isTouchAble = true;
	}

	public void HideStrongAction()
	{
		isTouchAble = false;
		iTween.Stop (target);
		target.SetActive (false);
		EffCamera.SetActive (false);
	}
	
	void Start ()
	{

	}

	void Update ()
	{
		if (isTouchAble)
		{
			// Any mouse press or touch hides the animation once touch is allowed.
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0)
				HideStrongAction ();
		}
	}
}
