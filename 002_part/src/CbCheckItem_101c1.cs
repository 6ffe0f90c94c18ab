/*
 * Hides this check item when its assigned drag item enters the trigger and the mini-game item
 * accepts it. In order mode, CheckOrderMode decides between success and failure. Otherwise any
 * matching entry succeeds, and nothing happens while miniGameItemScript is null.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItem_101c1 : CbCheckItemBase
{
	public Camera cam;
	public GameObject dragItem;
	private int count_CheckItem = 0;
	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;
	private bool bStartAction = false;

	public override void OnTriggerEnter(Collider other)
	{
		if (dragItem == other.gameObject)
			CheckProcess();
	}

	public override void OnTriggerExit(Collider other)
	{
	}

	public override void Awake()
	{
		base.Awake();

		// Falls back to the camera tagged MainCamera when none is assigned.
		if (!cam)
			cam = Camera.main;
		if (!cam)
			Debug.LogError("Can't find camera tagged MainCamera");
		else
			camTransform = cam.transform;
	}

	public override void CheckProcess()
	{
		if (miniGameItemScript != null)
		{
			if (miniGameItemScript.bOrderMode == true)
			{
				if (miniGameItemScript.CheckOrderMode(myGameObject) == true)
					SuccessStep();
				else
					FailStep();
			}
			else
			{
				SuccessStep();
			}
		}
	}

	public override void SuccessStep()
	{
		base.SuccessStep();
		// Deactivating the object removes it from play, so it cannot be triggered again until
		// reactivated.
		myGameObject.SetActive(false);
	}

	public override void FailStep()
	{
		base.FailStep();
	}
}
