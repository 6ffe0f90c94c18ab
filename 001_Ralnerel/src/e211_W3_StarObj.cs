using UnityEngine;

public class e211_W3_StarObj : MonoBehaviour {
	
	public GameObject 				StarObj;						// 별 오브젝트
	
	public GameObject				Eff_Crash;						// 파괴시 이펙트
	
	public float					ScaleRate = 1.5f;				// 떠 2배이동
	public float					FadeTime = 0.3f;				// 사라지는 시간
	public string					FadeEaseType = "linear";		// 이동 모션 타입
	
	// Use this for initialization
	void Start () {
		if( StarObj == null ) {	// 설정안된 상태라면 자신을 별 오브젝트로 등록한다.
			StarObj = gameObject;
		}
	}
	
	// 부서질 경우 호출되는 함수
	public void Crash() {
		if( Eff_Crash != null ) {
			GameObject clone = Instantiate( Eff_Crash ) as GameObject;
			clone.transform.position = StarObj.transform.position;
			clone.SetActive( true );
		}
		
		iTween.ScaleTo( StarObj, iTween.Hash( "scale", StarObj.transform.localScale * ScaleRate
                                            		, "time", FadeTime
                                                  	, "easetype", FadeEaseType ) );
		iTween.FadeTo( StarObj, iTween.Hash( "alpha", 0.0f
		                                 , "time", FadeTime
                                             , "easetype", FadeEaseType
		                                 , "includechildren", false
		                                 , "oncomplete", "DestroyObj"
		                                 , "oncompletetarget", gameObject ) );
	}
	
	// 자신을 파괴한다.
	public void DestroyObj() {
		Destroy( StarObj );
	}
}
