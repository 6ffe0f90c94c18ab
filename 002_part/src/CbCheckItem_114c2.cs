/*
 * Turns a tap, a touch drag or a held left mouse button into a hit test against a fixed set of
 * scene objects, and reports each hit as a success or failure of this check step. Update casts a
 * 100-unit ray from the camera every frame the pointer is down. CheckProcess matches the hit
 * against checkCollisionItems and asks miniGameItemScript whether this object is the expected one
 * in the current order. SuccessStep then hides myGameObject.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItem_114c2 : CbCheckItemBase 
{
	public Camera cam;		// only process the gameobject included in this camera
	public GameObject[] checkCollisionItems;
	
	private int count_CheckItem;
	private Ray ray;
	private RaycastHit hit;
	
	private Transform camTransform;
	
	public override void Awake() 
	{
		base.Awake();
		
		// A camera assigned in the inspector wins; Camera.main is only a fallback.
		if (!cam)	cam = Camera.main;
		if (!cam)
		{
			Debug.LogError("Can't find camera tagged MainCamera");
		}
		else
		{
			camTransform = cam.transform;
		}
	}
	
	public override void ResetData()
	{
		base.ResetData();
		
		// Reactivates every listed object so a retry starts with all targets visible again.
		count_CheckItem = 0;
		for (int i = 0; i < checkCollisionItems.Length; i++)	// checkCollisionItems 0 ~ 3
			checkCollisionItems[i].SetActive(true);
	}
	
	public override void Update() 
	{
		if (this.bStopProcess)	return;
		
		// Code for OnMouseDown in the iPhone.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if (Physics.Raycast(ray, out hit, 100))
					{
						if (Time.timeScale == 0f)	return;
						
						CheckProcess(hit);
					}
				}
			}
		}
		else
		{
			if (Input.GetMouseButton(0))
			{
				ray = cam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 100))
				{
					if (Time.timeScale == 0f)	return;
					
					CheckProcess(hit);
				}
			}
		}
	}
	
	public override void CheckProcess(RaycastHit hit)
	{
		for (int i = 0; i < checkCollisionItems.Length; i++)	// checkCollisionItems 0 ~ 3
		{	
			// There is no break, so an object listed twice is reported once for each entry.
			if (hit.transform.gameObject == checkCollisionItems[i])	// 확인 할 물전 : 밧줄, 리본, 모자, 다리미 등등...
			{
				if ( miniGameItemScript.CheckOrderMode( this.gameObject )){
					SuccessStep();
				}else{
					FailStep();
				}
			}
		}
	}
	
	public override void SuccessStep()
	{
		Debug.Log ("==== success step");
		base.SuccessStep();
		myGameObject.SetActive(false);
	}
    
    public override void FailStep()
	{
		Debug.Log ("==== fail step");
		base.FailStep();
	}
}
