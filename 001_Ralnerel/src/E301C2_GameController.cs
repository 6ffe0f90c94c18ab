using UnityEngine;

public class E301C2_GameController : MonoBehaviour {

	public Camera cam;

	public GameObject actionItemPlayer;
	public GameObject guideManager;
	public GameObject gameItemAttacher;
	public GameObject textfield;
	public GameObject shoppingcart;
	public GameObject cartMoveCutscene;
	
	public E301C2_RandomItemIndex randomItemIndex;
	
	private bool bActionStart;
	private int curStepIndex;
	private int hitObjIndex;
	private GameObject hitObj;
	private RaycastHit hit;

	private bool bGuideMode;
	public float guidePlayTime = 3;

	private void Start()
	{
		GameStart();
	}
	
	private void Update()
	{
		// 정답 액션, 실패 액션 모션이 취해져 있을 동안 detect걺
		if (!bActionStart || bGuideMode) return;
		
		// 화면 터치 시 개체 이벤트 체크
		if(Input.touchCount > 0)
		{
			if( Input.GetTouch(Input.touchCount - 1).phase == TouchPhase.Began )
            {
            	CheckProcess();
            }         
		}
	}
	
	/// <summary>
	/// 플레이어 동작 이후 액션
	/// </summary>
	private void CheckProcess()
	{
		if( isItemClicked() )
		{
			if( hit.transform.CompareTag("CollisionBox") )
			{
				hitObj = hit.transform.parent.gameObject;
				hitObjIndex = hitObj.GetComponent<E301C2_CheckItem>().index;
				
				if( hitObjIndex == GetTotalCount(curStepIndex) + randomItemIndex.GetItemIndexOf(curStepIndex))
				{
					SetSuccessStep();
				}
				else 
				{
					SetFailStep();
				}
			}
			else if ( hit.transform.CompareTag("TargetPoint") ) 
				GuideStart();
		}
	}

	// 다른 카테고리의 객체 인덱스 + 자신 카테고리의 객체 인덱스
	// ex: 2번 카테고리의 2번 객체이면 1번 + 2번 카테고리의 총합 객체를 더해줌
	private int GetTotalCount(int index)
	{
		int totalLength=0;
		
		for( int i=0; i<index; i++ ) 
			totalLength += randomItemIndex.itemTotalCount[i];
		
		return totalLength;
	}
	
	/// <summary>
	/// detect
	/// </summary>
	/// <returns><c>true</c>, 터치 했을 때, <c>false</c> 터치 아니면</returns>
	private bool isItemClicked()
	{
		Ray ray = cam.ScreenPointToRay(Input.GetTouch(Input.touchCount - 1).position);
		if (Physics.Raycast(ray, out hit, 10000))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 게임 시작 전 설명 모션 시작
	/// </summary>
	private void GuideStart()
	{
		bGuideMode = true;
		guideManager.SendMessage("GuideStart", SendMessageOptions.DontRequireReceiver);
		Invoke("GuidePlayWithSound", 0.5f);
		Invoke("GuideStop", guidePlayTime);
	}
	
	private void GuidePlay()
	{
		guideManager.SendMessage("PlayGuideCutscene", curStepIndex, SendMessageOptions.DontRequireReceiver);
	}

	private void GuidePlayWithSound()
	{
		guideManager.SendMessage("PlayGuideCutsceneWithSound", curStepIndex, SendMessageOptions.DontRequireReceiver);
	}
	
	private void GuideStop()
	{
		bGuideMode = false;
		guideManager.SendMessage("GuideStop", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 게임 시작
	/// </summary>
	private void GameStart()
	{
		gameItemAttacher.SendMessage("SetRandomItem", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("GameStart", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 게임 종료
	/// </summary>
	private void GameEnd()
	{
		actionItemPlayer.SendMessage("GameEnd", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 액션 성공
	/// </summary>
	private void SetSuccessStep()
	{
		guideManager.SendMessage("SetIndex", curStepIndex++, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("SetIndex", hitObj.GetComponent<E301C2_CheckItem>().index, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
		
		Vector3 movePos = shoppingcart.GetComponent<E301C2_ShoppingCart>().cart.transform.position;
		movePos.x = hitObj.transform.position.x - 2.7f;
		shoppingcart.SendMessage("Move", movePos, SendMessageOptions.DontRequireReceiver);
		
		if(curStepIndex >= 4) GameEnd();
	}

	/// <summary>
	/// 객체를 카트로 담기 
	/// </summary>
	private void ContainHitObject()
	{
		hitObj.SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 객체가 밖으로 나간 후 카트 밀기
	/// </summary>
	private void MoveCart()
	{
		cartMoveCutscene.SetActive(true);
		hitObj.SendMessage("MoveScreenOut", SendMessageOptions.DontRequireReceiver);
	}
	

	/// <summary>
	/// 액션 실패
	/// </summary>
	private void SetFailStep()
	{
		actionItemPlayer.SendMessage("TimerReset", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("SetFailStep", SendMessageOptions.DontRequireReceiver);
		hitObj.SendMessage("SetFail", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// detect 활성화
	/// </summary>
	private void ActionStart()
	{
		bActionStart = true;
		textfield.SendMessage("SetTextField", GetTotalCount(curStepIndex) + randomItemIndex.GetItemIndexOf(curStepIndex), SendMessageOptions.DontRequireReceiver);
		textfield.SendMessage("MoveDown", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("TimerStart", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// detect 비활성화
	/// </summary>
	private void ActionStop()
	{
		bActionStart = false;
		textfield.SendMessage("MoveUp", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage("TimerStop", SendMessageOptions.DontRequireReceiver);
	}
}
