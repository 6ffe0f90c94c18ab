using UnityEngine;

public class e211_W3_Player : MonoBehaviour {

	public GameObject 				PlayerObj;						// 플레이어 오브젝트
	public GameObject				JumpObj;						// 점핑 오브젝트
	public GameObject				BasePoint;						// 도달할 위치 오브젝트
	public GameObject				SE_Jump;						// 점핑시 효과음
	public GameObject				CS_Complete;					// 점핑 완료후 성공 이펙트
	
	#region ### Animal Control Code Backup ###
	
	public GameObject				CharObj;						// 대화시 흔들거릴 오브젝트
	public bool						isTalk;							// 대화중인 상태인지 체크
	
	#endregion
	
	#region ### Pop Animate Code ###
	
	public GameObject				ScaleObj;						// 크기 조절될 오브젝트
	public GameObject				RotateObj;						// 회전 될 오브젝트
		
	public GameObject				Eff_Action;						// 터치 이펙트(상호작용이 있을 경우 사용됨)
	
	#endregion
	
#region ### Jump Code ###
	
	public float					InitTime = 0.2f;				// 공 크기 초기화 시간
	public float					ReadyTime = 0.2f;				// 점핑 준비 시간
	public float					MoveTime = 0.7f;				// 앞으로 이동 시간	
	public float					JumpUpTime = 0.4f;				// 점프하기 시간
	public float					JumpUpScaleTime = 0.2f;			// 점프하며 원래 크기로 돌아오는 시간
	public float					JumpDownTime = 0.3f;			// 점프하며 떨어질 때 하강 시간		
	public float					JumpDownScaleTime = 0.3f;		// 점프하며 떨어질 때 원래 크기로 돌아오는 시간	
	
	public string					InitEaseType = "easeOutQuad";			// 공 크기 초기화 모션 타입
	public string					ReadyEaseType = "easeInQuad";			// 점핑 준비 모션 타입
	public string					MoveEaseType = "linear";				// 앞으로 이동 모션 타입
	public string					JumpUpEaseType = "easeOutQuad";			// 점프하기 모션 타입
	public string					JumpUpScaleEaseType = "linear";			// 점프하며 원래 크기로 돌아오는 모션 타입
	public string					JumpDownEaseType = "easeInQuad";		// 점프하며 떨어질 때 하강 모션 타입
	public string					JumpDownScaleEaseType = "linear";		// 점프하며 떨어질 때 원래 크기로 돌아오는 모션 타입
	
	public float					JumpDistance = 2.0f;		// 점프 높이
	public float					MinScaleRate = 0.8f;		// 공 크기가 작아짐
	public float					MaxScaleRate = 1.2f;		// 공 크기가 커짐
	
	public Vector3					InitScaleValue = Vector3.one;	// 크기 초기화 용도
	#endregion
	
	#region ### Animal Control Code Backup ###
	
	Vector3							BaseRotate = Vector3.zero;		// 원래 회전 각도
	public Vector3					LeftRotate = Vector3.zero;		// 왼쪽으로 회전하는 각도
	public Vector3					RightRotate = Vector3.zero;		// 오른쪽으로 회전하는 각도
	public float					RotateTime = 0.5f;				// 회전에 소요되는 시간
	public string					RotateEaseType = "linear";		// 회전하는 모션 타입
	
	#endregion
	
	#region ### Pop Animate Code ###
	
	Vector3							BaseScale = Vector3.one;		// 원래 크기
	public float					MaxRate = 1.2f;					// 확대 비율
	public float					ScaleTime = 0.5f;				// 확대/축소에 걸리는 시간
	
	public string					ScaleEaseType = "linear";		// 확대/축소 모션 타입
	
	Vector3							BaseRotation = Vector3.one;		// 원래 회전 각도
	public Vector3					LeftRotation = Vector3.zero;	// 왼쪽으로 회전하는 각도
	public Vector3					RightRotation = Vector3.zero;	// 오른쪽으로 회전하는 각도
	public float					RotationTime = 0.5f;				// 회전에 소요되는 시간
	
	public string					RotationEaseType = "linear";		// 회전하는 모션 타입
	
	#endregion
	
	// Use this for initialization
	void Start () {
		if( PlayerObj == null ) {	// 설정안된 상태라면 자신을 플레이어 오브젝트로 등록한다.
			PlayerObj = gameObject;
		}
		
		InitScaleValue = JumpObj.transform.localScale;
	}
	
	// 점핑 시작
	public void JumpAction() {
		if( JumpObj != null ) {	// 초기 공 크기로 시작
			iTween.ScaleTo( JumpObj, iTween.Hash( "y", InitScaleValue.y * MinScaleRate
                                    			, "time", InitTime
                                    			, "easetype", InitEaseType
                                    			, "oncomplete", "Ready"
                                    			, "oncompletetarget", gameObject ) );
		}
	}
	
	// 점프 준비중, 공의 크기를 기존보다 더 늘리기
	void Ready() {
		iTween.ScaleTo( JumpObj, iTween.Hash( "y", InitScaleValue.y * MaxScaleRate
                                    		, "time", ReadyTime
                                    		, "easetype", ReadyEaseType
                                    		, "oncomplete", "JumpUp"
                                    		, "oncompletetarget", gameObject ) );
	}
	
	// 상승하기
	void JumpUp() {
		if( SE_Jump != null ) {	// 점핑 효과음 출력
			SE_Jump.SetActive( true );
		}
		
		// 플레이어 안기는 오브젝트를 목표 좌표로 이동
		iTween.MoveTo( PlayerObj, iTween.Hash( "position", BasePoint.transform
                                    		, "time", MoveTime
                                    		, "easetype", MoveEaseType ) );
		
		// 점프하는 오브젝트 크기를 공 크기보다 줄여줌
		iTween.ScaleTo( JumpObj, iTween.Hash( "y", InitScaleValue.y * MinScaleRate
                                    		, "time", JumpUpScaleTime
                                    		, "easetype", JumpUpScaleEaseType ) );
		
		// 일정 높이만큼 상승하기
		iTween.MoveAdd( JumpObj, iTween.Hash( "y", JumpDistance
                                    		, "time", JumpUpTime
                                    		, "easetype", JumpUpEaseType
                                    		, "oncomplete", "JumpDown" 
                                    		, "oncompletetarget", gameObject ) );
	}
	
	// 다시 하강하기
	void JumpDown() {
		// 점프하는 오브젝트 크기를 초기 공 크기로 돌림
		iTween.ScaleTo( JumpObj, iTween.Hash( "y", InitScaleValue.y
                                    		, "time", JumpDownScaleTime
                                    		, "easetype", JumpDownScaleEaseType ) );
		
		// 상승된 만큼 아래로 이동(중력에 의한 낙하처럼 설정)
		iTween.MoveAdd( JumpObj, iTween.Hash( "y", -JumpDistance
                                    		, "time", JumpDownTime
                                    		, "easetype", JumpDownEaseType
                                    		, "oncomplete", "Landing" 
                                    		, "oncompletetarget", gameObject ) );
	}
	
	void Landing() {
		if( CS_Complete != null ) { // 착지 후 성공 이펙트가 있을경우 출력
			CS_Complete.SetActive( true );
		}
	}
	
	#region ### Animal Control Code Backup ###
	
	// 말하다 시작
	public void TalkAction() {
		BaseRotate = CharObj.transform.eulerAngles;	// 원래 각도 저장
		
		isTalk = true;										// 말하는 중 체크
		LeftRotateAction();			// 고개 왼쪽으로 움직임
	}
	
	// 고개를 왼쪽으로 회전
	void LeftRotateAction() {
		if( isTalk ) {
			iTween.RotateTo( CharObj, iTween.Hash( "rotation", BaseRotate + LeftRotate
                                    			, "time", RotateTime
                                    			, "easetype", RotateEaseType
                                    			, "oncomplete", "RightRotateAction"
                                    			, "oncompletetarget", gameObject ) );
		}
	}
	
	// 고개를 오른쪽으로 회전
	void RightRotateAction() {
		if( isTalk ) {
			iTween.RotateTo( CharObj, iTween.Hash( "rotation", BaseRotate + RightRotate
                                    			, "time", RotateTime
                                    			, "easetype", RotateEaseType
                                    			, "oncomplete", "LeftRotateAction"
                                    			, "oncompletetarget", gameObject ) );
		}
	}
	
	// 말하기 중지
	public void StopTalkAction() {
		isTalk = false;
		iTween.Stop( CharObj );
		iTween.RotateTo( CharObj, iTween.Hash( "rotation", BaseRotate, "time", RotateTime, "easetype", RotateEaseType ) );
	}
	
	#endregion
	
	#region ### Pop Animate Code ###
	
	// 크기 변환하기 시작
	public void ScaleAction() {
		if( ScaleObj != null ) {
			BaseScale = ScaleObj.transform.localScale;
			ScaleUpAction();
		}
	}
	
	// 오브젝트 확대
	void ScaleUpAction() {	// 크기 확대
		iTween.ScaleTo( ScaleObj, iTween.Hash( "scale", BaseScale * MaxRate
                                    		, "time", ScaleTime
                                    		, "easetype", ScaleEaseType
                                    		, "oncomplete", "ScaleDownAction"
                                    		, "oncompletetarget", gameObject ) );
	}
	
	// 오브젝트 축소
	void ScaleDownAction() {	// 크기를 다시 축소
		iTween.ScaleTo( ScaleObj, iTween.Hash( "scale", BaseScale
                                    		, "time", ScaleTime
                                    		, "easetype", ScaleEaseType ) );
	}
	
	// 회전하기 시작
	public void RotationAction() {
		if( RotateObj != null ) {
			BaseRotation = RotateObj.transform.eulerAngles;
			LeftAction();
		}
	}
	
	// 왼쪽으로 회전
	void LeftAction() {
		iTween.RotateTo( RotateObj, iTween.Hash( "rotation", BaseRotation + LeftRotation
                                    		, "time", RotationTime
                                    		, "easetype", RotationEaseType
                                    		, "oncomplete", "RightAction"
                                    		, "oncompletetarget", gameObject ) );
	}
	
	// 오른쪽으로 회전
	void RightAction() {
		iTween.RotateTo( RotateObj, iTween.Hash( "rotation", BaseRotation + RightRotation
                                    		, "time", RotationTime
                                    		, "easetype", RotationEaseType
                                    		, "oncomplete", "BaseAction"
                                    		, "oncompletetarget", gameObject ) );
	}
	
	// 원상태로 회전하기
	void BaseAction() {
		iTween.RotateTo( RotateObj, iTween.Hash( "rotation", BaseRotation
                                    		, "time", RotationTime
                                    		, "easetype", RotationEaseType
                                    		, "oncomplete", "LeftRotateAction"
                                    		, "oncompletetarget", gameObject ) );
	}
	
	#endregion
	
	// 상호작용 대응 효과 출력
	public void EffAction() {
		if( Eff_Action != null ) {
			GameObject clone = Instantiate( Eff_Action ) as GameObject;
			clone.transform.position = PlayerObj.transform.position;
			clone.SetActive( true );
		}
	}
}
