using UnityEngine;

public class e211_W3_LoopControllBox : MonoBehaviour {
	
	public GameObject[] 			LoopObjList;					// 이동될 오브젝트 리스트
	public GameObject[]				NextLoopPositionList;			// 이동될 위치 리스트

	public bool						isScroll;						// 이동 체크
	
	public Vector3					vDirection = Vector3.zero;		// 이동 방향
	public float					Speed = 0.1f;					// 이동 속도
	
	// Use this for initialization
	void Start () {
	
	}
	
	// 이동 시작
	public void StartScroll() {
		isScroll = true;
	}
	
	// 이동 중단
	public void StopScroll() {
		isScroll = false;
	}
	
	// Update is called once per frame
	void Update () {
		if( isScroll ) {
			for( int i=0; i<LoopObjList.Length; i++ ) {
				LoopObjList[i].transform.position += vDirection * Time.deltaTime * Speed;
			}
		}
	}
	
	// 이동 위치에 도달하였을 경우 체크
	void OnTriggerEnter( Collider other ) {
		CheckCollision( other.gameObject ) ;
	}
	
	void CheckCollision( GameObject obj ) {
		for( int i=0; i<LoopObjList.Length; i++ ) {
			if( LoopObjList[i].Equals( obj ) ) {
				int num = ( i + 1 < LoopObjList.Length ) ? i + 1 : 0;
				obj.transform.position = NextLoopPositionList[ num ].transform.position;
			}
		}
	}
}
