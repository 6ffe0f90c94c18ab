/*
 * Shows guide hand objects and hides them on the first tap or click after the guide starts.
 * StartGuide activates the first HandCount hands and enables touch handling. Update works only
 * while enabled and while the game isn't paused (timeScale above zero), sending device touches, or
 * mouse input in the editor, to TouchCheck, TouchDrag and TouchEnd. TouchCheck ends the guide by
 * deactivating and clearing the hand list and disabling touch, so a later StartGuide finds an
 * empty list and only disables touch.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quiz_E_GuideHand : MonoBehaviour 
{
	public Camera TouchCamera;
	public List<GameObject> GuideHands = new List<GameObject>();
	public bool isTouchEnable = false;
	private Touch CurrentTouch;
	private int HandCount = 3;

	public string o___________o2 =              "------------------------";
	
	void Start () {

	}
	public void StartTouch()
	{
		isTouchEnable=true;
	}
	public void StopTouch()
	{
		isTouchEnable=false;
	}
	public void SetHandCount(string strIndex)
	{
		// Per int.Parse, text that isn't an integer throws a FormatException.
		HandCount = int.Parse(strIndex);
	}
	public void StartGuide()
	{
		if(GuideHands.Count > 0)
		{
			StartTouch();
			// Hands are activated in list order; HandCount defaults to 3.
			for(int i = 0 ; i< HandCount ; i++)
			{
				GuideHands[i].SetActive(true);
			}
		}
		else
		{
			StopTouch();
			return;
		}
	}
	void EndGuide()
	{
		foreach(GameObject obj in GuideHands)
		{
			obj.SetActive(false);
		}
		GuideHands.Clear();
		StopTouch();
	}
	void Update()
	{
		if(isTouchEnable )
		{
			if(Time.timeScale>0f)
			{
				#region Firstouch 체크
				if(!Application.isEditor )
				{
					if (Input.touchCount > 0) //기기에서 터치 인풋이 들어 왔다면.
					{
						// Only the newest touch in the array is checked for a begin phase.
						if (Input.touches[Input.touchCount-1].phase.Equals(TouchPhase.Began))
						{
							TouchCheck(Input.touches[Input.touchCount-1].position);
						}
					}
				}
				else if(Application.isEditor && Input.GetMouseButtonDown(0) )
				{
					TouchCheck(Input.mousePosition);
				}
				#endregion
				
				#region Drag 체크
				if(!Application.isEditor )
				{
					for(int i=0; i < Input.touchCount; i++)
					{
						if(Input.touches[i].fingerId == CurrentTouch.fingerId)
						{
							if (Input.touches[i].phase.Equals(TouchPhase.Moved))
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
				#endregion
				
				#region Touch End or Cancel 체크
				if(!Application.isEditor )
				{
					for(int i=0; i < Input.touchCount; i++)
					{
						if(Input.touches[i].fingerId == CurrentTouch.fingerId)
						{
							if (Input.touches[i].phase.Equals(TouchPhase.Ended) || Input.touches[i].phase.Equals(TouchPhase.Canceled))
								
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
				#endregion
			}
		}
	}


	void TouchCheck(Vector3 TouchPos)
	{
		if(GuideHands.Count >0)
		{
			EndGuide();
		}
		
	}
	void TouchDrag(Vector3 TouchPos)
	{
	}
	void TouchEnd()
	{
	}
	
	
}
