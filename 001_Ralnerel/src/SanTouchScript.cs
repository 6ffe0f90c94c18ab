/*
 * Lets a touch drag an object tagged TouchAble. On touch begin, a ray from UICam finds the object,
 * and the DragObject coroutine moves it each frame until the touch ends. The shared isTouch flag
 * keeps that loop running, and touchRelease clears it to end the drag. CheckArea casts a similar
 * ray from GameCam to find an object named CheckArea.
 */
using UnityEngine;
using System.Collections;

public class SanTouchScript : MonoBehaviour {
	GameObject curTarget;
	
	public Camera UICam;
	public Camera GameCam;
	
	bool isTouch = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount >0)
		{
			// Only the first touch in a Began or Ended phase is handled each frame, because of the
			// break.
			for(int i=0; i<Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				
				if(touch.phase == TouchPhase.Began)
				{
					
					touchBegan(touch.position);
					break;
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					touchRelease(touch.position);
					break;
				}
			}
		}
	}
	
	
	void touchBegan(Vector3 position)
	{
		// While a drag is active, new touch-begin events are ignored. The flag is cleared again if
		// the ray hits nothing draggable.
		if(!isTouch)
		{
			isTouch = true;
			
			curTarget = GetTouchObject(position);
			
			if(curTarget != null)
			{
				
				StartCoroutine("DragObject");	
			}
			else
			{
				
				isTouch = false;
			}
		}
		
	}
	
	void touchRelease(Vector3 position)
	{
		
		isTouch = false;
		curTarget = null;
	}
	
	
	GameObject GetTouchObject(Vector3 position)
	{
		RaycastHit hit;
		
		GameObject item = null;
		
		Ray ray = UICam.ScreenPointToRay(position);
		
		
		// The scaled vector is only a direction, and no maxDistance is passed, so the ray length
		// is unlimited.
		if(Physics.Raycast(ray.origin, ray.direction * 10,out hit))
		{
			
			if(hit.collider.gameObject.tag.Equals("TouchAble"))
			{
				item = hit.collider.gameObject;
			}
		}
		
		
		
		return item;
		
	}
	
	IEnumerator DragObject()
	{
		Vector3 scrSpace = UICam.WorldToScreenPoint(curTarget.transform.position);
		
		// The offset keeps the grab point under the pointer, so the object does not jump to centre
		// on it. The position comes from Input.mousePosition, not the touch position.
		Vector3 offset = curTarget.transform.position - UICam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , scrSpace.z));
		
		while (isTouch)
		{

			
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x , Input.mousePosition.y  , scrSpace.z);
			
			
			
			curTarget.transform.position = UICam.ScreenToWorldPoint(curScreenSpace) + offset;
			
			// Yielding 0 waits one frame before the next position update.
			yield return 0;
		}
		

		
		
	}
	
	
	GameObject CheckArea(Vector3 position)
	{
		RaycastHit hit;
		
		GameObject item = null;
		
		Ray ray = GameCam.ScreenPointToRay(position);
		
		
		if(Physics.Raycast(ray.origin, ray.direction * 10,out hit))
		{
			
			if(hit.collider.gameObject.name.Equals("CheckArea"))
			{
				item = hit.collider.gameObject;
			}
		}
		
		
		
		return item;
	}
}
