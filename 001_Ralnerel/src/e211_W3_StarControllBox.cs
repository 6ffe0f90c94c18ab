using UnityEngine;
using System.Collections.Generic;

public class e211_W3_StarControllBox : MonoBehaviour {
	
	public GameObject[] 			PositionObjs;			// 복사될 오브젝트 리스트
	public GameObject[]				CreateObjs;				// 복사할 오브젝트 리스트
	public bool						isScroll;				// 복사하기 체크
	
	public Vector3					vDirection = Vector3.zero;	// 이동 방향
	public float					Speed = 0.1f;				// 이동 속도
	
	public int						OverlapUnableCount = 3;		// 이전에 ? 회 겹치면 안됨

	public float					CheckCreateGapTime;			// 복사할 시간 체크
	public float					CreateGapTime = 1.0f;		// 복사할 시간
	
	public GameObject[]				Eff_Crashs;					// 충돌시 효과
	
	public string					ColliderTag = "CollisionBox";	// 처리할 충돌 감지 박스 이름

	public int						StageNum;					// 장벽 종류
	
	// 장애물들
	public GameObject[]				BusBlockObjs;
	public GameObject[]				BoatBlockObjs;
	public GameObject[]				TrainBlockObjs;
	public GameObject[]				AirPlaneBlockObjs;
	
	public List<GameObject>			CreateObjList = new List<GameObject>();	// 복사될 오브젝트 리스트
	public List< GameObject > 		CreatedObjList = new List<GameObject>();	// 복사된 오브젝트 리스트
	public List< GameObject >		ScrollObjList = new List<GameObject>();		// 이동되고 있는 오브젝트 리스트
	
	public List< GameObject >		BlockObjList = new List<GameObject>();		// 장애물 오브젝트 리스트
	public int						BlockNum;									// 장애물 색상
	public float					BlockGapTime = 1.0f;							// 장애물 생성되는 간격
	public int						BlockRate = 3;								// 장애물 생성 비율(n개의 오브젝트 중 m개는 장애물로 표시됨)
	
	private int						CheckBlockCount = 3;			// 장애물 생성 검산
	private bool					isBlock = true;					// 장애물 생성 체크	
	
	public GameObject				Eff_Block;						// 충돌시 효과
	
	// Use this for initialization
	void Start () {
		ResetList();
		
		SetBlockKind( "0" );
	}
	
	// 이동 시작
	public void StartScroll() {
		isScroll = true;
	}
	
	// 이동 중단
	public void StopScroll() {
		isScroll = false;
	}
	
	// 초기화
	public void ResetList() {
		CreatedObjList.Clear();
		CreateObjList.Clear();
		
		CreateObjList.AddRange( PositionObjs );
		
		if( ScrollObjList.Count > 0 ) {	// 이동중에 재시작시 처리
			for( int i=ScrollObjList.Count-1; i>=0; i-- ) {
				CheckCollision( ScrollObjList[i] );
			}
		}
		
		ScrollObjList.Clear();
		
		CheckCreateGapTime = CreateGapTime;
	}
	
	// 장애물 종류 지정
	public void SetBlockKind( string strIndex ) {
		StageNum = int.Parse( strIndex );
		
		BlockObjList.Clear();
		
		switch( StageNum ) {
			case 0:	BlockObjList.AddRange( BusBlockObjs );
					break;
			case 1:	BlockObjList.AddRange( BoatBlockObjs );
					break;
			case 2:	BlockObjList.AddRange( TrainBlockObjs );
					break;
			case 3:	BlockObjList.AddRange( AirPlaneBlockObjs );
					break;
			default: BlockObjList.AddRange( BusBlockObjs );
					break;
		}
		
		isBlock = true; 
		CheckBlockCount = 3;
		ObjGapTime = CreateGapTime;
	}
	
	// Update is called once per frame
	void Update () {
		if( ScrollObjList.Count > 0 ) {
			for( int i=0; i<ScrollObjList.Count; i++ ) {
				if( ScrollObjList[i].activeSelf ) {	// 지정한 방향으로 이동
					ScrollObjList[i].transform.position += vDirection * Time.deltaTime * Speed;
				}
			}
		}
		
		if( isScroll ) {
			CheckCreateGapTime += Time.deltaTime;
			
			if( CheckCreateGapTime >= ObjGapTime ) { // 생성 요구시간이 오면 오브젝트 생성
				CheckCreateGapTime = 0.0f;
				CreateObj();
			}
		}
	}
	
	public float					ObjGapTime;					// 장벽 생성 시간
	
	// 오브젝트 생성
	public void CreateObj() {
		GameObject TempObj;
		
		if( isBlock ) {
			Debug.Log( "true" );
			
			isBlock = false;
			CheckBlockCount--;		
			ObjGapTime = CreateGapTime;
				
			int num = Random.Range( 0, CreateObjs.Length );
			TempObj = Instantiate( CreateObjs[ num ], CreateObjs[ num ].transform.position, CreateObjs[ num ].transform.rotation ) as GameObject;	
			TempObj.SetActive( true );
		} else {
			int temp = Random.Range( 0, CheckBlockCount );
			if( temp == BlockNum && BlockObjList.Count > 0 ) {
				Debug.Log( "Block" );
				
				isBlock = true;
				CheckBlockCount = BlockRate;
				ObjGapTime = BlockGapTime;
				
				int num = Random.Range( 0, BlockObjList.Count );
				TempObj = Instantiate( BlockObjList[ num ], BlockObjList[ num ].transform.position, BlockObjList[ num ].transform.rotation ) as GameObject;
				TempObj.SetActive( true );
			} else {
				Debug.Log( "create" );
				
				isBlock = false;
				CheckBlockCount--;		
				ObjGapTime = CreateGapTime;
				
				int num = Random.Range( 0, CreateObjs.Length );
				TempObj = Instantiate( CreateObjs[ num ], CreateObjs[ num ].transform.position, CreateObjs[ num ].transform.rotation ) as GameObject;	
				TempObj.SetActive( true );
			}
		}
		
		if( CreatedObjList.Count >= OverlapUnableCount ) {
			CreateObjList.Add( CreatedObjList[0] );
			CreatedObjList.RemoveAt( 0 );
		}
		
		int rand = Random.Range( 0, CreateObjList.Count );
		TempObj.transform.position = CreateObjList[ rand ].transform.position;

		CreatedObjList.Add( CreateObjList[ rand ] );
		CreateObjList.Remove( CreateObjList[ rand ] );
		
		ScrollObjList.Add( TempObj );
	}
	
	// 이동 위치에 도달하였을 경우 체크
	void OnTriggerEnter( Collider other ) {
		if( other.tag.Contains( ColliderTag ) ) {
			CheckCollision( other.gameObject ) ;
		}
	}
	
	void CheckCollision( GameObject obj ) {
		ScrollObjList.Remove( obj );
		obj.SendMessage( "DestroyObj", SendMessageOptions.DontRequireReceiver );
	}
	
	// 충돌되었을 경우 처리, 자신을 삭제 및 충돌 이펙트 생성
	public void CrashObj( GameObject obj ) {
		int num = Random.Range( 0, Eff_Crashs.Length );
		GameObject TempObj = Instantiate( Eff_Crashs[num], obj.transform.position, Eff_Crashs[ num ].transform.rotation ) as GameObject;
		TempObj.SetActive( true );
		
		ScrollObjList.Remove( obj );
		obj.SendMessage( "Crash", SendMessageOptions.DontRequireReceiver );
	}
	
	// 장벽에 충돌되었을 경우 처리, 자신을 삭제 및 이펙트 생성
	public void CrashBlockObj( GameObject obj ) {
		if( Eff_Block != null ) {
			GameObject TempObj = Instantiate( Eff_Block, obj.transform.position, Eff_Block.transform.rotation ) as GameObject;
			TempObj.SetActive( true );
		}
		
		ScrollObjList.Remove( obj );
		obj.SendMessage( "Crash", SendMessageOptions.DontRequireReceiver );
	}
}
