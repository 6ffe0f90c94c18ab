/*
 * Handles a single touch on two candidates, answerItem and wrongItem, and sends ActionStart to
 * actionItem or failItem when the finger lifts. A press grows the object by 1.3 and marks it
 * touched. Held longer than 0.2 seconds, the press becomes a drag and the object follows the
 * pointer. Touch stays disabled after a press until the object is released at its pressed
 * position. CheckTouchAble then re-enables touch and restarts the twinkle.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DragAndClickMgr_S101_C1 : MonoBehaviour
{
	public GameObject checkItem;
	public GameObject startItem;
	public GameObject actionItem;
	public GameObject failItem;
	public GameObject answerItem;
	public GameObject wrongItem;	
	public Camera cam;	
	public AudioClip clickSound;

	
	bool touchEnable = true;
	bool isTouched;
	float touchTime;
	/// <summary>
	/// Moves through "release", "touch" and "drag"; Move turns "touch" into "drag" by elapsed time
	/// alone.
	/// </summary>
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
		ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0))
		{
			if (touchEnable && Physics.Raycast (ray, out hit, 100))
			{
				if (Time.timeScale == 0)
					return;	

				hitObj = hit.transform.gameObject;
				touchItemOriginPos = hitObj.transform.position;
				if (hitObj == answerItem || hitObj == wrongItem)
				{
					isTouched = true;
					touchTime = Time.time;
					myState = "touch";
					touchEnable = false;					
					AudioSource.PlayClipAtPoint ( clickSound , Vector3.zero);					
					gameObject.SendMessage ("TwinkleStop", SendMessageOptions.DontRequireReceiver);					
					hitObj.transform.localScale = Vector3.Scale (hitObj.transform.localScale, new Vector3 (1.3f, 1.3f, 1.3f));
				}
			}
		}

		Move ();
		
		if (Input.GetMouseButtonUp (0))
		{
			if (isTouched)
			{ 
				// Dividing by the same 1.3 returns the scale to its value before the press.
				hitObj.transform.localScale = Vector3.Scale (hitObj.transform.localScale, new Vector3 (1 / 1.3f, 1 / 1.3f, 1 / 1.3f));
				
				// Dragged and tapped objects lead to the same message, and a drag counts wherever
				// it is dropped, since no drop position is checked.
				if (myState == "drag")
				{
					if (hitObj == answerItem)
					{
						Debug.Log ("answerItem is Dragged Answer Position");
						actionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
					else if (hitObj == wrongItem)
					{
						Debug.Log ("wrongItem is Dragged Answer Position");
						failItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (myState == "touch")
				{
					if (hitObj == answerItem)
					{
						Debug.Log ("answerItem is Clicked");
						actionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
					else if (hitObj == wrongItem)
					{
						Debug.Log ("wrongItem is Clicked");
						failItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}

				isTouched = false;
				myState = "release";
			}
		}
		// A new copy starts every frame, and each waits 0.5 seconds while touch is disabled. A
		// dragged object re-enables touch only once it is back at exactly its pressed position.
		StartCoroutine (CheckTouchAble ());
	}

	public virtual void Move ()
	{
		if (isTouched && Time.time - touchTime > 0.2f)
		{
			myState = "drag";

		}

		if (myState == "drag")
		{
			// A z of 5 puts the point five units in front of the camera; the object's own z is
			// then kept, so it moves only in x and y.
			Vector3 thisMousePosition = cam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 5));
			thisMousePosition.z = hitObj.gameObject.transform.position.z;
			hitObj.gameObject.transform.position = thisMousePosition;
		}
	}
	
	public virtual IEnumerator CheckTouchAble ()
	{
		if (!touchEnable)
			yield return new WaitForSeconds (0.5f);
		
		if (hitObj && hitObj.transform.position == touchItemOriginPos && myState == "release" && !touchEnable)
		{
			gameObject.SendMessage ("TwinkleStart", SendMessageOptions.DontRequireReceiver);
			hitObj = null;
			touchEnable = true;
		}
	}
}
