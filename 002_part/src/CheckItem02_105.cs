/*
 * Turns a touch, or a held left mouse button, into a raycast from a camera and passes any hit to
 * CheckProcess. In single mode, a hit on myGameObject succeeds at once. When the mini-game has
 * bOrderMode on, it succeeds or fails according to the mini-game's order check. In multi mode,
 * each listed object hides when it is hit, and once enough of them are hidden a half-second
 * coroutine reports success. Awake must resolve the camera before Update runs.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class CheckItem02_105 : CbCheckItemBase
{
	public Camera cam;
	public bool bMultiMode;
	public GameObject[] checkCollisionItems;
	
	/// <summary>
	/// Counts the listed objects hidden by hits since the last ResetData. Each object counts only
	/// once, because inactive objects are skipped.
	/// </summary>
	private int count_CheckItem;
	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;
	
	public override void Awake ()
	{
		//check camera
		base.Awake();
		
		// If no camera is assigned in the inspector, falls back to the camera tagged MainCamera.
		if(!cam) 
		{
			cam = Camera.main;
		}
		
		if(!cam)
			Debug.LogError("Can't find camera tagged MainCamera");
		else 
			camTransform = cam.transform;
	}
	
	public override void ResetData ()
	{
		base.ResetData ();
		count_CheckItem = 0;
		
		// Reactivates every listed object so they can be hit and counted again.
		foreach(GameObject obj in checkCollisionItems)
			obj.SetActive(true);
	}
	
	public override void Update ()
	{
		if(bStopProcess == true) return;
		
		// Mobile players use the first touch and every other platform uses the left mouse button,
		// so both starting a press and dragging over an item register.
		if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{	
			if(Input.touchCount > 0)
			{
				if(Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					// The ray only reaches 100 units, so objects beyond that are never hit.
					if(Physics.Raycast(ray,out hit,100.0f))
					{
					    // While the game is paused (timeScale 0), hits are ignored even though the
					    // raycast has already run.
					    if (Time.timeScale == 0)
					        return;
						
						CheckProcess( hit );
					}
				}
			}	
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit,100.0f))
				{
				    if (Time.timeScale == 0)
				        return;
					
					CheckProcess( hit );
				}
			}
		}
	}

	public override void CheckProcess (RaycastHit hit)
	{
		if(bMultiMode == false)
		{
			// If miniGameItemScript is null, a hit on this item does nothing.
			if(hit.transform.gameObject == myGameObject)
			{
				if(miniGameItemScript != null)
				{
					/* OrderMode가 같은 상태에서 동작*/
					if(miniGameItemScript.bOrderMode == true)
					{
						if(miniGameItemScript.CheckOrderMode(myGameObject) == true)
							SuccessStep ();
						else
							FailStep();
					}
					else
					{
						SuccessStep ();
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < checkCollisionItems.Length; i++)
			{
				if(checkCollisionItems[i].activeSelf) 
				{
					if(hit.transform.gameObject == checkCollisionItems[i])
					{
						checkCollisionItems[i].SetActive(false);
						count_CheckItem++;
					}
				}
			}
			
			// check call
			if(count_CheckItem >= Mathf.Abs(checkCollisionItems.Length * 0.8f))
			{
				// The threshold is 80% of the list. With 5 items, 5 × 0.8 = 4, so four hits are
				// needed. With 3 items the threshold is 2.4, so all three hits are needed.
				StartCoroutine("TimerCheck");
			}
		}
	}

	/// <summary>
	/// Waits half a second before reporting success.
	/// </summary>
	public override IEnumerator TimerCheck ()
	{
		//Success Action
		yield return new WaitForSeconds(0.5f);
		
		SuccessStep();
		yield return null;
	}
	
	public override void SuccessStep ()
	{
		base.SuccessStep ();
		// Hides this item after the base class has handled success.
		myGameObject.SetActive(false);
	}
	
	public override void FailStep ()
	{
		base.FailStep();
	}
}
