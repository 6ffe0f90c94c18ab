/*
 * Drags a spawned copy of selectItem from this object onto target points. A click on this object
 * clones selectItem at its position and hands the copy to the release object with ActionStart, and
 * FixedUpdate then places the copy under the pointer while this object stays put. While the button
 * is held, each frame tells release whether the pointer is over an object tagged TargetPoint. On
 * release the hit goes to release with ActionEnd, or the copy is destroyed when the ray hits
 * nothing. StopProcess freezes input until ResetData.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
[System.Serializable]
public class CbDragItem02 : MonoBehaviour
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
	
	public GameObject selectItem;
	public GameObject mySelectGameObject;
		
	public virtual void Awake ()
	{
		myRigidbody = GetComponent(typeof(Rigidbody)) as Rigidbody;
		
		myTransform = transform;		
		myGameObject = gameObject;
		
		myRigidbody.useGravity = false;
		myRigidbody.isKinematic = true;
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
	
	public virtual void RemoveSelectItem()
	{
		// Clearing the field after destroying the copy stops FixedUpdate from moving it.
		Destroy (mySelectGameObject);
		mySelectGameObject = null;
	}
	
	public virtual void Update ()
	{
		if( bStopProcess ) 	return;
		
		// Move to Actionitem
		if( canMove )
		{
			if(Input.GetMouseButtonUp(0))
			{			
				// 아이템을 놓을 위치가 존재 할경우
				if( release != null && mySelectGameObject != null )
				{
					// Over any collider the copy is left to the release object, which gets the
					// RaycastHit; over empty space the copy is removed here.
					ray = cam.ScreenPointToRay (Input.mousePosition);
					if(Physics.Raycast (ray, out hit, 100)) {
						// 이것을 시작할 수 있는 것들을 보여준다.  -> 이것을 이미 보여주고 있는 상태다.				
						release.SendMessage("ActionEnd", hit, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						RemoveSelectItem();
					}					
				}

				canMove = false;
				// ResetPos also undoes the z change that FixedUpdate made to this object while
				// dragging.
				ResetPos();
			}
			
			// On the release frame GetMouseButton is already false, so the hover check runs only
			// while the button is held.
			if(Input.GetMouseButton(0))
			{			
				// 아이템을 놓을 위치가 존재 할경우
				if( release != null && mySelectGameObject != null )
				{
					ray = cam.ScreenPointToRay (Input.mousePosition);
					if(Physics.Raycast (ray, out hit, 100)) {
						if( hit.transform.gameObject.CompareTag("TargetPoint") )
							release.SendMessage("EnableScaleAction", SendMessageOptions.DontRequireReceiver);
						else
							release.SendMessage("DisableScaleAction", SendMessageOptions.DontRequireReceiver);
					}
					else
						release.SendMessage("DisableScaleAction", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
 			 if(Input.GetMouseButtonDown(0))
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit,100))
				{
					if(Time.timeScale == 0)
						return;
					
					// 마우스로 오브젝트를 선택
					if(hit.transform.gameObject == myGameObject )
					{

						// Without release or selectItem a drag still starts, but FixedUpdate moves
						// nothing because no copy exists.
						if( release != null && selectItem != null )
						{
							mySelectGameObject = Instantiate(selectItem, transform.position, selectItem.transform.rotation) as GameObject;

							// The copy is activated explicitly because it takes whatever active
							// state selectItem has.
							mySelectGameObject.SetActive(true);
							release.SendMessage("ActionStart", mySelectGameObject, SendMessageOptions.DontRequireReceiver);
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
		if( canMove && mySelectGameObject != null )
		{
			// Drag Object 의 Z Position 설정
			Vector3 position = myTransform.position;
			position.z = dragZPos;
			myTransform.position = position;
			
			// Unlike CbDragItem01, the world point is used as an absolute position for the copy,
			// not as an offset for a Rigidbody.
			Vector3 mousePos = Input.mousePosition;
			
			// 마우스 좌표 사이에 이동 도착지점 Dist 를 계산
			Vector3 Dist = cam.ScreenToWorldPoint( 
				new Vector3(mousePos.x, mousePos.y, myTransform.position.z - camTransform.position.z ));
			Dist.z = dragZPos;
			
			// 계산 된 Dist 에 따라 선택 오브젝트 이동
			mySelectGameObject.transform.position = Dist;
			
		}
	}
	
	public virtual void SetIndex(int index)
	{
		indexDragItem = index;
	}
}
