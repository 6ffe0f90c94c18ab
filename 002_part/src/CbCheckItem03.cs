/*
 * Turns a tap or click on this object into a right or wrong answer for the linked
 * miniGameItemScript. Update raycasts from the camera at the pointer and passes each hit to
 * CheckProcess, which ignores hits on other objects and picks a route by bHasGameItem. Without a
 * game item, SuccessStep or FailStep report to the item at once through the base class and
 * broadcast the matching action to this object's children. With one, only the action is broadcast
 * and input is stopped, and reporting is left to SuccessActionItem and FailActionItem.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItem03 : CbCheckItemBase
{
	public Camera cam;

	// Order 모드 OR Index모드 시에 활성화 됨
	// OrderItem, IndexItem 의 bCorrectCheck 변수와 연결됨
	public bool bCorrectCheck = true;
	
	public bool bHasGameItem = false;
	
	private Ray ray = new Ray();
	private RaycastHit hit = new RaycastHit();
	
	private Transform camTransform;
	
	public override void Awake ()
	{
		base.Awake();
		
		// Falls back to the camera tagged MainCamera when none is assigned in the inspector.
		if( !cam )
			cam = Camera.main;
		if( !cam )
		{
			Debug.LogError("Can't find camera tagged MainCamera");
			return;
		}
		camTransform = cam.transform;
	}
	
	public override void ResetData()
	{
		base.ResetData();
	}
	
	public virtual void Update ()
	{
		if( bStopProcess ) 	return;
		
		// On phones the answer is taken when the first touch ends or is cancelled; elsewhere it is
		// taken on the left mouse button press. Both raycasts reach at most 100 units.
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( Input.touchCount > 0 )
			{
				if( Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled )
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit,100))
					{
						// Taps while the game is paused (timeScale 0) are ignored even when they
						// hit.
						if(Time.timeScale == 0)
							return;

						CheckProcess(hit);						
					}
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

					CheckProcess(hit);
				}
			}
		}
	}
	
	public virtual void CheckProcess(RaycastHit hit)
	{
		if( hit.transform.gameObject == myGameObject )
		{
			if( !bHasGameItem )
				CheckProcessActionItemMode();
			else
				CheckProcessGameItemMode();
		}
	}
	
	public virtual void CheckProcessActionItemMode()
	{
		if( miniGameItemScript == null )
			return;
		
		// Order mode needs both the right order and bCorrectCheck, so a tap in the correct order
		// on an item with bCorrectCheck false still fails.
		if( miniGameItemScript.bOrderMode )
		{
			if( miniGameItemScript.CheckOrderMode(myGameObject) )
			{
				if( bCorrectCheck )
					SuccessStep();
				else
					FailStep();
			}
			else
				FailStep();
			
		}
		else if( miniGameItemScript.bIndexMode ) // Index 모드
		{
			// Index mode ignores bCorrectCheck; only the item whose indexCheckItem equals
			// correctIndex succeeds, e.g. index 2 with correctIndex 2.
			if( indexCheckItem == miniGameItemScript.correctIndex )
				SuccessStep();
			else
				FailStep();
		}
		else
		{
			// With neither mode set, bCorrectCheck alone decides the result.
			if( bCorrectCheck )
				SuccessStep();
			else
				FailStep();
		}
	}
	
	// CheckItem 에 Game Item 이 있을경우 
	public virtual void CheckProcessGameItemMode()
	{
		// Order 모드 시
		if( miniGameItemScript.bOrderMode )
		{
			if( miniGameItemScript.CheckOrderMode(myGameObject) )
			{
				if( bCorrectCheck )
					SuccessStepActionItem();
				else
					FailStepActionItem();
			}
			else
				FailStepActionItem();
		}
		else if( miniGameItemScript.bIndexMode ) // Index 모드
		{
			if( indexCheckItem == miniGameItemScript.correctIndex )
			{
				Debug.Log("indexCheckItem == miniGameItemScript.correctIndex");
				Debug.Log("indexCheckItem =" + indexCheckItem);
				SuccessStepActionItem();
			}
			else
				FailStepActionItem();
		}
		else
		{
			if( bCorrectCheck )
				SuccessStepActionItem();
			else
				FailStepActionItem();
		}
	}
	
	// Game Item 이 없을 일반 Item 만 있을경우
	// Order 모드, index 모드 Item 들은 사용자가 해당 CheckItem 을 선택 하였을시
	// Fail Action, Success Action
	// 일반 Item 은 Fail Step 시 해당 게임 실패, Success Step 시 게임 성공
	public override void SuccessStep()
	{
		// The broadcast below runs even when the base call returned early because of its guards.
		base.SuccessStep();
		
		// 해당 체크 아이템의 Success Action 실행
		myGameObject.BroadcastMessage("StartSuccessAction", SendMessageOptions.DontRequireReceiver);

	}
	
	public override void FailStep()
	{
		base.FailStep();
		
		// 해당 체크 아이템의 Fail Action 실행
		myGameObject.BroadcastMessage("StartFailAction", SendMessageOptions.DontRequireReceiver);
	}
	
	// Game Item 이 있을경우
	// Item 의 Success Action 실행 후 Item 의 ProcessNextStep 실행
	public virtual void SuccessStepActionItem()
	{
		// A running action or a pending next step on the game item swallows the tap, and
		// bStopProcess stays false so the item can be tapped again.
		if( miniGameItemScript.bStartAction )
			return;
		
		if( miniGameItemScript.bProcessNextStep )
			return;
		
		// Once bStopProcess is set, Update ignores input until ResetData or ProcessStart clears
		// it.
		Debug.Log ("SuccessStep ActionItem " + gameObject);
		
		// 성공 혹은 실패 시 체크 프로세스를 중지 함
		bStopProcess = true;
	
		// 해당 체크 아이템의 Success Action 실행
		myGameObject.BroadcastMessage("StartSuccessAction", SendMessageOptions.DontRequireReceiver);

	}
	
	// Game Item 이 있을경우
	// Item 의 Fail Action 실행 후 ResetData
	public virtual void FailStepActionItem()
	{
		if( miniGameItemScript.bStartAction )
			return;
		
		if( miniGameItemScript.bProcessNextStep )
			return;
		
		Debug.Log ("FailStep ActionItem " + gameObject);
		// 성공 혹은 실패 시 체크 프로세스를 중지 함
		bStopProcess = true;
		
		// 해당 체크 아이템의 Fail Action 실행
		myGameObject.BroadcastMessage("StartFailAction", SendMessageOptions.DontRequireReceiver);
	}
	
	// Order, Index, 일반 모드 까지 시간 연출 진행은 따로 구현
	// Order, Index, 일반 Item 경우
	// 해당 Item 의 Success Step 호출 
	public override void SuccessActionItem()
	{
		Debug.Log ("SuccessActionItem " + gameObject);
		// Passes this item's indexCheckItem so the game item knows which check item answered.
		miniGameItemScript.SuccessStep(indexCheckItem);
	}
	
	// Order, Index, 일반 모드 까지 시간 연출 진행은 따로 구현
	// Order, Index, 일반 Item 경우
	// 해당 Item 의 Fail Step 호출
	public override void FailActionItem()
	{
		Debug.Log ("FailActionItem " + gameObject);
		miniGameItemScript.FailStep(indexCheckItem);
	}
}
