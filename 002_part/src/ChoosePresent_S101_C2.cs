/*
 * Lets the child press one of itemArray and judges the answer when the finger lifts. A press
 * raises the item by one unit in z, grows it by 1.3 and disables touch. On release, success needs
 * both a new raycast hit on answerItem and answerItem as the pressed item. Otherwise the item
 * slides back over iconMoveTime and failItem starts. Touch returns only once the item sits at its
 * pressed position again.
 */
using System;
using UnityEngine;

[Serializable]
public class ChoosePresent_S101_C2 : MonoBehaviour
{
	public GameObject startItem;
	public GameObject actionItem;
	public GameObject failItem;

	public GameObject[] itemArray;
	public GameObject answerItem;

	public Camera cam;
	
	/// <summary>
	/// Starts false, and CheckTouchAble needs an earlier press, so the first press counts only
	/// after SetIsTouchEnable is called.
	/// </summary>
	bool isTouchEnable;

	float iconMoveTime = 1.5f;

	string myState = "release";
	Vector3 touchItemOriginPos;
	RaycastHit hit;
	Ray ray;
	GameObject hitObj;

	public virtual void Start ()
	{
		startItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
		Input.multiTouchEnabled = false;
	}

	public virtual void Update ()
	{
		CheckMouseTouchResult ();
	}

	public virtual void CheckMouseTouchResult ()
	{
		ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0))
		{
			if (isTouchEnable && Physics.Raycast (ray, out hit, 100))
			{
				if (Time.timeScale == 0)
					return;		

				hitObj = hit.transform.gameObject;
				touchItemOriginPos = hitObj.transform.position;
				for (int i = 0; i < itemArray.Length; i++)
				{
					if (hitObj == itemArray [i])
					{
						myState = "touch";
						
						//본체 높이기.
						float tempZ = hitObj.transform.position.z + 1;
						Vector3 tempVector = hitObj.transform.position;
						tempVector.z = tempZ;
						hitObj.transform.position = tempVector;
						
						gameObject.SendMessage ("TwinkleStop", SendMessageOptions.DontRequireReceiver);
						hitObj.transform.localScale = Vector3.Scale (hitObj.transform.localScale, new Vector3 (1.3f, 1.3f, 1.3f));
						
						SetIsTouchDisable ();
						break;
					}
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0))
		{

			if (myState == "touch")
			{
				hitObj.transform.localScale = Vector3.Scale (hitObj.transform.localScale, new Vector3 (1 / 1.3f, 1 / 1.3f, 1 / 1.3f));
				
				Debug.Log ("hitObj.name: " + hitObj.name);
				Debug.Log ("hit.transform.gameObject.name: " + hit.transform.gameObject.name);
				
				// Raycasts again at the release point, so lifting off the answer counts as a fail
				// even when answerItem was pressed.
				if(Physics.Raycast(ray,out hit,100))
				{
					if (Time.timeScale == 0)
						return;

					if (hit.transform.gameObject != null && hit.transform.gameObject == answerItem && hitObj == answerItem)
						SuccessStep ();
					else
						FailStep ();
				}
				else
				{
					FailStep ();
				}

				myState = "release";
			}
		}
		CheckTouchAble ();
	}

	public virtual void CheckTouchAble ()
	{
		// The press raised the item by one in z, so this matches only after something moves it
		// back to the stored position, as the fail tween does.
		if (hitObj && hitObj.transform.position == touchItemOriginPos && myState == "release" && !isTouchEnable)
		{
			gameObject.SendMessage ("TwinkleStart", SendMessageOptions.DontRequireReceiver);
			hitObj = null;
			SetIsTouchEnable ();
		}
	}
	
	public virtual void SuccessStep ()
	{
		actionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void FailStep ()
	{
		iTween.MoveTo (hitObj, touchItemOriginPos, iconMoveTime);
		failItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void SetIsTouchEnable ()
	{
		isTouchEnable = true;
	}
	
	public virtual void SetIsTouchDisable ()
	{
		isTouchEnable = false;
	}

}
