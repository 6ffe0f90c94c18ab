/*
 * Reads taps while enabled by StartTouch and casts a ray from TouchCamera for each new one; a hit
 * collider whose tag contains strTouchObjTag is sent SelectExample. On devices Input.touches is
 * read, while in the editor the left mouse button stands in for a finger. Movement and release of
 * the tracked finger, or mouse hold and release, are routed to TouchDrag and TouchEnd.
 */
using UnityEngine;

public class e103_TouchManager : MonoBehaviour {
	
	public GameObject TouchEffManager;
	public Camera TouchCamera;
	
	public string o___________o2 = "------------------------";
	
	public string strTouchObjTag = "TouchAble";
	public bool isTouchEnable = false;
	
	private Touch CurrentTouch;
	public GameObject HitObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartTouch()
	{
		isTouchEnable = true;
		HitObj = null;
	}
	
	public void StopTouch()
	{
		isTouchEnable = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// A time scale of zero means the game is paused, so input is ignored then.
		if(isTouchEnable && Time.timeScale > 0)
		{
			if(!Application.isEditor && 0 < Input.touchCount)
			{
				// Only the last entry in the touch array is checked for a new press, so at most
				// one tap is handled per frame.
				if(Input.touches[Input.touchCount - 1].phase.Equals(TouchPhase.Began))
				{
				  	TouchCheck(Input.touches[Input.touchCount - 1].position);
				}
			}
			else if(Application.isEditor && (Input.GetMouseButtonDown(0)))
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
		  	else if(Application.isEditor &&  (Input.GetMouseButton(0)))
		  	{
			  	TouchDrag(Input.mousePosition);
		  	}
			
		  	if(!Application.isEditor)
		  	{
			  	for(int i = 0; i < Input.touchCount; i++)
			  	{
				  	if(Input.touches[i].fingerId == CurrentTouch.fingerId)
				  	{
				    	if(Input.touches[i].phase.Equals(TouchPhase.Ended) || Input.touches[i].phase.Equals(TouchPhase.Canceled) )
				    	{
				      		TouchEnd();							
				    	}
					break;
				  	}
			  	}
		  	}
		  	else if(Application.isEditor && (Input.GetMouseButtonUp(0)))
		  	{
				TouchEnd();
		  	}
		}
	}
	
	private void TouchCheck(Vector3 TouchPos)
	{
	  	Ray CheckTouchRay = TouchCamera.ScreenPointToRay(TouchPos);
		
	  	// Cleared for every tap, so a miss leaves no earlier hit behind.
	  	HitObj = null;
		
	  	RaycastHit HitCheck;
	  	if(Physics.Raycast(CheckTouchRay,out HitCheck, Mathf.Infinity))
	  	{		
			Debug.Log(HitCheck.collider.gameObject.name);
		  	
			// Contains matches any tag that includes the text, not only an exact tag.
			if(HitCheck.collider.gameObject.tag.Contains(strTouchObjTag))
			{
		  		HitCheck.collider.gameObject.SendMessage("SelectExample",SendMessageOptions.DontRequireReceiver);
			}
	  	}
	}
	
	private void TouchDrag(Vector3 TouchPos)
	{
		
	}
	
	private void TouchEnd()
	{
		
	}
}
