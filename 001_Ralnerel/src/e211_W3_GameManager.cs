using UnityEngine;

public class e211_W3_GameManager : MonoBehaviour {

	public GameObject				PlayerObj;						// 플레이어 오브젝트
	public GameObject				StarControllBox;				// 별 매니져 오브젝트
	public GameObject				CS_DontTouch;					// DontTouch 완료 이펙트
	public GameObject				TouchHand;						// 손가락 힌트	
	
	public bool						isGuide;						// 가이드 도움말 튜토리얼 이어부르기 용도, 사용하지 않음 
	public bool						isClear;						// 클리어 체크
	
    public Camera					TouchCamera;					// 터치시 충돌 체크할 카메라
	
	public bool						isTouchEnable;					// 터치 체크
    Touch 							CurrentTouch;					// 현재 체크중인 터치(손가락)
	
	public bool						isDrag;							// 드래그 체크
	
	public GameObject				HitObj;							// 충돌된 오브젝트 저장
    public string					o___________o2 = "------------------------";    // 인스펙터 구분선
    public string					strTouchObjTag = "TouchAble";	// 체크할 태그명
	float 							CheckCurrentPointY;				// 움직일 Y 좌표 값
	public float					MoveSpeed = 1.0f;				// 이동 속도
	
	public float					fHintWaitTime = 10;		// 힌트가 나오기까지 대기시간
	float							fWait_Time = 0.1f;		// 대기 시간 계산용 변수
	
	Vector3							DestinyPoint = Vector3.zero;	// 도달할 좌표
	public float					ErrorDistance = 0.05f;			// 처리 오차 범위
	
	// Use this for initialization
	void Start () {
		
	}
	
	// 컨트롤 시작
	public void GameStart() {
		isTouchEnable = true;
		isDrag = false;
		HitObj = null;
		isClear = false;
		
		fWait_Time = 0.0f;
		
		if( TouchHand != null ) {
			TouchHand.SetActive( true );
		}
	}
	
	// 컨트롤 중지
	public void GameStop() {
		isTouchEnable = false;
		isDrag = false;
		HitObj = null;
	}
	
	// Update is called once per frame
	void Update () {
		if( isTouchEnable ) {
			if( Time.timeScale > 0.0f ) {
				if( fWait_Time >= fHintWaitTime ) {
					fWait_Time = 0.1f;
					
					if( CS_DontTouch != null ) {
						CS_DontTouch.SetActive( true );
					}
					if( TouchHand != null ) {
						TouchHand.SetActive( true );
					}
				}
				fWait_Time += Time.deltaTime;
				
#region ### Touch Check ###
				if( !Application.isEditor && Input.touchCount > 0 ) {	// 실제 IOS, 기타제품
					if( Input.touches[Input.touchCount - 1].phase.Equals( TouchPhase.Began ) ) {
						CurrentTouch = Input.touches[Input.touchCount - 1];
						TouchCheck( Input.touches[Input.touchCount - 1].position );
					}
				} else if( Application.isEditor && Input.GetMouseButtonDown( 0 ) ) {	// 에디터
					TouchCheck( Input.mousePosition );
				}        
	
				if( !Application.isEditor ) {	// 실제 IOS, 기타제품
					for( int i = 0; i < Input.touchCount; i++ ) {
						if( Input.touches[i].fingerId == CurrentTouch.fingerId ) {
							if( Input.touches[i].phase.Equals( TouchPhase.Moved ) ) {
								TouchDrag( Input.touches[i].position );
							}
							break;
						}            
					}
				} else if( Application.isEditor && Input.GetMouseButton( 0 ) ) {	// 에디터
					TouchDrag( Input.mousePosition );
				}
																					 
				if( !Application.isEditor ) {	// 실제 IOS, 기타제품
					for( int i = 0; i < Input.touchCount; i++ ) {
						if( Input.touches[i].fingerId == CurrentTouch.fingerId ) {
							if( Input.touches[i].phase.Equals( TouchPhase.Ended )  || Input.touches[i].phase.Equals( TouchPhase.Canceled ) ) {
								TouchEnd();
							}
							break;
						}
					}
				} else if( Application.isEditor && Input.GetMouseButtonUp( 0 ) ) {	// 에디터
					TouchEnd();
				}
#endregion
				
				if( isDrag ) {
					CheckCurrentPointY = PlayerObj.transform.position.y;
					
					if( CheckCurrentPointY > DestinyPoint.y + ErrorDistance ) {
						CheckCurrentPointY -= MoveSpeed * Time.deltaTime;
					} else if( CheckCurrentPointY < DestinyPoint.y - ErrorDistance ) {
						CheckCurrentPointY += MoveSpeed * Time.deltaTime;
					} else {
						CheckCurrentPointY = DestinyPoint.y;
						isDrag = false;
					}
					
					PlayerObj.transform.position = new Vector3( PlayerObj.transform.position.x
													          , CheckCurrentPointY
													          , PlayerObj.transform.position.z );
				}
			}
		}
	}
	
	// 터치했을 경우 충돌 체크
	void TouchCheck( Vector3 TouchPos ) {
		fWait_Time = 0.0f;
		if( !isDrag ) {
			if( TouchHand != null ) {
				TouchHand.SetActive( false );
			}
				
			Ray ray = TouchCamera.ScreenPointToRay( TouchPos );

			HitObj = null;
			RaycastHit TempHit;
			if( Physics.Raycast( ray, out TempHit, Mathf.Infinity ) ) {
				if( TempHit.collider.gameObject.tag.Contains( strTouchObjTag ) ) {
					isDrag = true;
					DestinyPoint = TempHit.point;
				}
			}
		}
	}
	
	// 마우스 드래그 처리
	void TouchDrag( Vector3 TouchPos ) {
		fWait_Time = 0.0f;
		Ray ray = TouchCamera.ScreenPointToRay( TouchPos );

		HitObj = null;
		RaycastHit TempHit;
		if( Physics.Raycast( ray, out TempHit, Mathf.Infinity ) ) {
			if( TempHit.collider.gameObject.tag.Contains( strTouchObjTag ) ) {
				isDrag = true;
				DestinyPoint = TempHit.point;
			}
		}
	}
	
	// 마우스 놓았을 경우
	void TouchEnd() {
		
	}
}
