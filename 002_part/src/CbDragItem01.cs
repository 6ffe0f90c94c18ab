/*
 * Lets the player press this object and drag it with the mouse, then snaps it back on release.
 * Update starts a drag when a click lands on this object, starting the press action and click
 * sound. It ends the drag on button release, starting the release action and restoring the
 * starting local position. While dragging, FixedUpdate moves the kinematic Rigidbody toward the
 * world point under the pointer, and StopProcess freezes both until ResetData.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
[System.Serializable]
public class CbDragItem01 : MonoBehaviour
{
	public Camera cam;
	public int indexDragItem;	
	
	// 사운드
	public AudioSource sound_Click;

	// 액션
	public GameObject press;
	public GameObject release;
	
	private Rigidbody myRigidbody;
	
	private Transform myTransform;
	private GameObject myGameObject;
	
	private bool canMove;			// Drag 가능 여부
	private bool bStopProcess;
	
	private Ray ray = new Ray();
	private RaycastHit hit = new RaycastHit();
	
	private Transform camTransform;
	private float dragZPos;		// 드래그시 드래그 되는 위치 Z 값
	
	private Vector3 originPos;
	
	public virtual void Awake ()
	{
		myRigidbody = GetComponent(typeof(Rigidbody)) as Rigidbody;
		
		myTransform = transform;
		myGameObject = gameObject;
		
		// Kinematic and without gravity, the body moves only through MovePosition and is not
		// pushed by physics.
		myRigidbody.useGravity = false;
		myRigidbody.isKinematic = true;
		// originPos is local, so ResetPos restores the spot relative to the parent; dragZPos, set
		// next, lies 0.05 below the starting world z.
		originPos = transform.localPosition;
		// 드래그시 지정 될 Z 위치
		dragZPos = myTransform.position.z - 0.05f;
		
		if( !cam )
			cam = Camera.main;
		if( !cam )
		{
			Debug.LogError("Can't find camera tagged MainCamera");
			return;
		}
		camTransform = cam.transform;
		canMove = false;
		bStopProcess = false;
	}
	
	public virtual void ResetData()
	{
		canMove = false;
		bStopProcess = false;
		ResetPos();
	}
	
	public virtual void ResetPos()
	{
		if( myTransform != null )
			myTransform.localPosition = originPos;
	}
		
	public virtual void StopProcess()
	{
		bStopProcess = true;
	}

	public virtual void Update ()
	{
		if( bStopProcess ) 	return;
			
		// Move to Actionitem
		if( canMove )
		{
			// Release is checked only while dragging and needs no raycast, so letting go anywhere
			// ends the drag.
			if(Input.GetMouseButtonUp(0) )
			{			
				if( release != null )
				{
					// 이것을 시작할 수 있는 것들을 보여준다.  -> 이것을 이미 보여주고 있는 상태다.
					release.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					
				}
				
				canMove = false;
				ResetPos();
			}
		}
		else
		{
			if( Input.GetMouseButtonDown(0) )
			{
				ray = cam.ScreenPointToRay (Input.mousePosition);
				if(Physics.Raycast (ray, out hit, 100)) {
				
					// Clicks while paused (timeScale 0) start no drag.
					if(Time.timeScale == 0)
						return;
					
					// 마우스로 오브젝트를 선택
					if(hit.transform.gameObject == myGameObject )
					{
						if( press != null )
						{
							// 이것을 보여준다.
							press.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						}
						
						canMove = true;
						
						if( sound_Click != null )
							sound_Click.Play();
					}
				}
			}	
		}
	}

	public virtual void FixedUpdate ()
	{
		if( bStopProcess ) 	return;
	
		// Drag Item 을 Drag 하고 있으면 MousePosition에 좌표로 지정한다.
		if( canMove )
		{
			// Drag Object 의 Z Position 설정
			Vector3 position = myTransform.position;
			position.z = dragZPos;
			myTransform.position = position;
			
			// The depth given to ScreenToWorldPoint is the z gap between object and camera, e.g. 0
			// - (-10) = 10, so the point lies in the object's plane; subtracting the current
			// position turns it into an offset.
			Vector3 mousePos = Input.mousePosition;
			
			// 마우스 좌표 사이에 이동 도착지점 Dist 를 계산
			Vector3 Dist = cam.ScreenToWorldPoint( 
				new Vector3(mousePos.x, mousePos.y, myTransform.position.z - camTransform.position.z )) - myTransform.position;
			Dist.z = dragZPos - myRigidbody.position.z;

			// 계산 된 Dist 에 따라 오브젝트 이동
			myRigidbody.MovePosition (myRigidbody.position + Dist);
		}
	}
	
	public virtual void SetIndex(int index)
	{
		indexDragItem = index;
	}
}
