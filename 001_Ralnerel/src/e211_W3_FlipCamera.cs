/*
 * Places a background mask just beyond, or at the centre of, a chosen viewport edge, then slides
 * it to a target while a second object tracks it on another camera. Start places MaskObj once and
 * records that spot in BasePosition. FlipAction starts an iTween move and sets isFliping, which
 * makes Update copy the mask's viewport position onto FlipObj each frame. The tween's completion
 * callback clears the flag and hides the mask.
 */
using UnityEngine;

public class e211_W3_FlipCamera : MonoBehaviour {
	
	public Camera					CamObj;							// 현재 카메라
	
	public GameObject 				MaskObj;						// 배경 오브젝트
	public GameObject				TargetPosition;					// 이동 타겟 오브젝트
	
	public Vector3					BasePosition = Vector3.zero;	// 기준 좌표
	
	bool							isFliping;						// 카메라 이동중일 때
	
	public Camera					FlipCam;						// 이동될 카메라
	public GameObject				FlipObj;						// 이동될 오브젝트
	
	public Vector3					AlignViewport = Vector3.zero;	// 배치될 뷰포트 (현재 카메라 뷰포트 좌표 0~1)
	public float					MoveTime = 0.5f;				// 이동될 시간
	public string					MoveEaseType = "linear";		// 이동 모션 타입
	
	// Use this for initialization
	void Start () {
		Debug.Log( MaskObj.collider.bounds.size );
		
		// The offset is half the collider width, pushed away from centre. With width 4 and
		// AlignViewport.x = 0, the centre lands 2 units along negative world x from the left-edge
		// point, so the right edge sits on that edge. At exactly 0.5 the offset is zero.
		float xValue = MaskObj.collider.bounds.size.x * 0.5f;
		if( AlignViewport.x < 0.5f ) { xValue *= -1.0f; }
		else if( AlignViewport.x > 0.5f ) { xValue *= 1.0f; }
		else if( AlignViewport.x == 0.5f ) { xValue = 0.0f; }
		
		float yValue = MaskObj.collider.bounds.size.y * 0.5f;
		if( AlignViewport.y < 0.5f ) { yValue *= -1.0f; }
		else if( AlignViewport.y > 0.5f ) { yValue *= 1.0f; }
		else if( AlignViewport.y == 0.5f ) { yValue = 0.0f; }
		
        Vector3 CheckPos = CamObj.WorldToViewportPoint( MaskObj.transform.position );
		MaskObj.transform.position = CamObj.ViewportToWorldPoint( new Vector3( AlignViewport.x, AlignViewport.y, CheckPos.z ) )
										 + new Vector3( xValue, yValue, 0.0f );
		
		BasePosition = MaskObj.transform.position;
	}
	
	void Update () {
		if( isFliping ) {
			Vector3 ViewPortPos = CamObj.WorldToViewportPoint( MaskObj.transform.position );
			Vector3 CheckFlipCam = FlipCam.WorldToViewportPoint( FlipObj.transform.position );
			
			float yValue = FlipObj.collider.bounds.size.x * 0.5f;
			
			FlipObj.transform.position = FlipCam.ViewportToWorldPoint( new Vector3( ViewPortPos.x, ViewPortPos.y, CheckFlipCam.z ) )
											 + new Vector3( yValue, 0.0f, 0.0f );
		}
	}
	
	// 카메라 이동
	public void FlipAction() {
		isFliping = true;
		
		iTween.MoveTo( MaskObj, iTween.Hash( "position", TargetPosition.transform.position
                                          	, "time", MoveTime
                                          	, "easetype", MoveEaseType
                                          	, "oncomplete", "FlipActionComplete"
                                          	, "oncompletetarget", gameObject ) );
	}
	
	// 카메라 이동이 끝났을 때 호출
	void FlipActionComplete() {
		isFliping = false;
		MaskObj.SetActive( false ); // 배경을 비활성화 시킨다.
	}
}
