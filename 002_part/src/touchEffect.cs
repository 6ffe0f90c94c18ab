/*
 * Shows a touch marker that follows the pointer and pops up an idle comment when the player waits.
 * A left-button press hides the tutorial object, shows the marker and pauses the idle timer, and
 * release restarts the timer. While the timer runs, timeCHK activates a random waiting comment
 * every startWaitingComments seconds.
 */
using UnityEngine;

[System.Serializable]
public class touchEffect : MonoBehaviour
{
	public GameObject tutorialObj;
	public GameObject touchObj;

	public Camera Effect2DCamera;
	public Ray ray;

	public float startDestroy;

	public GameObject[] waitingComments;
	public float oldTime;
	public uint startWaitingComments = 5;

	public bool enableWaitingTimer = true;

	public void Start()
	{
	}

	public void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (tutorialObj.active == true)
				setDisableTutorialObj();

			setEnableActiveTouchObj();

			ray = Effect2DCamera.ScreenPointToRay(Input.mousePosition);
			touchObj.transform.position = ray.origin;

			enableWaitingTimer = false;
		}

		if (Input.anyKey == true)
		{
			ray = Effect2DCamera.ScreenPointToRay(Input.mousePosition);
			touchObj.transform.position = ray.origin;

			Vector3 touchPos = touchObj.transform.position;
			// The marker sits 0.5 units above the ray origin while any input is held.
			touchPos.y += 0.5f;
			touchObj.transform.position = touchPos;
		}
		if (Input.GetMouseButtonUp(0) == true)
		{
			setStartWaitingTimer();
			enableWaitingTimer = true;
		}

		if (gameObject.active == true && enableWaitingTimer == true)
			timeCHK();
	}


	public void setEnableTutorialObj()
	{
		tutorialObj.active = true;
	}

	public void setDisableTutorialObj()
	{
		tutorialObj.active = false;
	}

	public void setEnableActiveTouchObj()
	{
		touchObj.active = true;
	}

	public void setDisableActiveTouchObj()
	{
		touchObj.active = false;
	}

	public void setStartWaitingTimer()
	{
		this.oldTime = Time.time;
	}

	public void resetPositionTouchObj()
	{
		ray = Effect2DCamera.ScreenPointToRay(new Vector3((Screen.width / 2), (Screen.height / 2), 1));
		touchObj.transform.position = ray.origin;
		Vector3 touchPos = touchObj.transform.position;
		touchPos.z -= 1;
		touchObj.transform.position = touchPos;
	}

	public void timeCHK()
	{
		// oldTime resets only on release or after a comment, so with startWaitingComments 5 a
		// comment appears 5 seconds after release, then every 5 seconds.
		if ((oldTime + startWaitingComments) > Time.time)
			return;

		int waitingCommentItem = Random.Range(0, waitingComments.Length);
		waitingComments[waitingCommentItem].active = true;

		setStartWaitingTimer();
	}
}
