using UnityEngine;
using System.Collections;

public class GameController_e212w4g2 : MonoBehaviour {

	/* 후반 스테이지 진행을 위한 각 게임의 GameController */
	
	
	private Transform Root_ActionCam;
	public GameObject ActionCam;	//캐릭터소환 카메라 

	public Camera UICam; //UI 터치 감지 카메라 (touchAble인 오브젝트만 접촉 판단 )

	/* 캐릭터 캠 */
	public GameObject[] CharCam;	//시작 캠 

	//회전목마 제어 
	public Animator bigWheel ;
	public float bigWheel_Speed;
	public GameObject Root_Wheel;
	private bool toggleSwitch;

	public Transform targetRot;
	public string[] charTable; 		//분류 된 캐릭터 테이블

	public GameObject[] Actors;		
	public GameObject[] Obj_Actors;	//캐릭터 오브젝트 
	public Transform[] Pos_Char;		//캐릭터 위치 테이블 

	public GameObject[] Obj_Ticket;		//티켓 오브젝트 
	public Transform[] Pos_Ticket;		//티켓 위치 테이블

	public GameObject[] Obj_Door;		//리액션 기믹 오브젝트 

	public GameObject Obj_TicketUI;
	public Transform Pos_Pop_TicketUI;
	public Transform Pos_Hide_TicketUI;		//티켓 UI 위치 테이블

	public Transform Pos_ImpactTicket;		//MagnetZone에 들어 왔을시 고정될 위치

	public Transform Pos_ExitTicket;		//MagnetZone에 나갈 때 티켓을 고정시킬 위치

	public int[] myCharTableIndex; 		//선정 된 캐릭터의 인덱스값을 따로 보관, 참조를 위함 ( 문 열 때 사용 )

	public GameObject Dialog_Start;
	public GameObject[] Dialog_StartQA;
	public SecondStepArray[] Dialog_QA;
	public GameObject[] Dialog_CurrectReaction;
	public GameObject[] Dialog_Currect;


	public GameObject[] Obj_UnderLine;
	public GameObject[] Obj_CharIco;
	public GameObject[] Dialog_MoveAction;
 	
	public Transform Pos_QAStartCam;
	public Transform[] Pos_QACam;
	public Transform Pos_AllRoundCam;
	public Transform Pos_GetInZoom;			//MagnetZone에 들어왔을 때 확대되는 타겟 카메라 포지션
	public Transform Pos_Ready;				//캐릭터가 등장했을 시 대기 포지션

	private int gameCount ;		//게임 진행 상황을 체크하는 인덱스 카운트

	private bool isSelectStart ;

	public GameObject GuideHand;

	private string targetName ; //접촉 시 대비될 문자열 targetName;
	private GameObject selectedTicket;	//터치한 오브젝트 컨테이너
 
	private bool isTrigger;		//중복 진입 방지 트리거 
	

	public GameObject[] Eff_Appear;	//등장 이펙트
	public ParticleEmitter[] Eff_Around;

	public GameObject Eff_Currect;
	public AudioSource Snd_Fail;
	public AudioSource Snd_Appear;
	public AudioSource Snd_DoorOpen;
	public AudioSource Snd_DoorClose;

	public GameObject Eff_Complete;
	public GameObject Dialog_End;

	public AudioSource Snd_MoveWheel;

	public GameObject[] Dialog_Fail;
	public SecondStepArray[] Dialog_Wait;

	private float stime = 0.0f;
	public float waitTime;
	private bool isStop = true;

	private bool isRemind;		//힌트 실행

	private int failCount;
	public int MaxFailCount;
	void timerStart()
	{
		stime = 0.0f;

		isStop = false;
	}

	void timerStop()
	{
		isStop = true;
		stime = 0.0f;
	}


	// Use this for initialization
	void Start () {	

		Root_ActionCam = ActionCam.transform.parent;

		charTable = new string[6];
		myCharTableIndex = new int[3];

		SetCharTable();
		
		PositionSetting();

		//회전목마의 기본 애니매이션 설정 
		bigWheel.SetFloat("LoopActionType", 0.0f);
		bigWheel.SetBool("LoopAction", true);
		bigWheel.speed = bigWheel_Speed;
		Snd_MoveWheel.Play();

		Dialog_Start.SetActive(true);
	
	}

	void GameStart()
	{
		StartCoroutine("Scheduler_GameStart");
	}

	IEnumerator Scheduler_GameStart()
	{
		yield return new WaitForSeconds(2.0f);
		Dialog_StartQA[gameCount].SetActive(true);

		StartCoroutine("slowStop_Real");
		ActionCam.transform.parent = CharCam[myCharTableIndex[gameCount]].transform.parent;
		ActionCam.transform.rotation = CharCam[myCharTableIndex[gameCount]].transform.rotation;
		ActionCam.transform.position = CharCam[myCharTableIndex[gameCount]].transform.position;
	}
	void QAStart()
	{
		Dialog_QA[gameCount].Obj[myCharTableIndex[gameCount]].SetActive(true);
	}
	void TicketPopUI()
	{
		if(!isRemind)
		{
			Snd_Appear.Play();
			iTween.MoveTo(Obj_TicketUI, iTween.Hash("position", Pos_Pop_TicketUI, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
		}
	}

	void QAReadyCam()
	{
		iTween.MoveTo(ActionCam, iTween.Hash("position", Pos_QAStartCam, "time", 1.5f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
		iTween.RotateTo(ActionCam, iTween.Hash("rotation", Pos_QAStartCam, "time", 1.5f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
	}
	void ZoomOutCam()
	{
		if(!isRemind)
		{
			iTween.MoveTo(ActionCam, iTween.Hash("position", Pos_AllRoundCam, "time", 1.5f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
			iTween.RotateTo(ActionCam, iTween.Hash("rotation", Pos_AllRoundCam, "time", 1.5f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
		}
	}
	
	
	void StartTicketSelect()
	{
		timerStart();
		GuideHand.SetActive(true);
		isSelectStart = true;
		
		for(int i = 0; i < Obj_Ticket.Length; i++)
		{
			iTween.ScaleTo(Obj_Ticket[i], iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));	
		}
		
		isRemind = false;		//RemindMission에 진입하여 isRemind의 값이 true로 변경 된 상황에서 티켓을 선택하고 다시 rollback 해야하며 InCurrect를 거치지 않으므로 false 처리 

	}

	void SetCharTable()
	{
		//우선 저장된 캐릭터 정보를 불러와 charTable에 배열 
		for(int i = 0; i < charTable.Length; i++)
		{
			charTable[i] = PlayerPrefs.GetString("e212w4_CharTable_" + i);		//설정된 캐릭터 정보 불러오기 
		}

		//디폴트로 정한 캐릭터는 제외하여 배치하기 
		for(int i = 0; i < charTable.Length; i++)
		{
			if(getIndexByName(charTable[i]) > 2 || (getIndexByName(charTable[i]) < 0 && i > 2))
			{
				if(getIndexByName(charTable[i]) < 0)
				{
					Obj_Actors[i].transform.parent = Pos_Char[i].transform;
					Obj_Actors[i].transform.position = Pos_Char[i].transform.position;
				}
				else
				{
					Obj_Actors[getIndexByName(charTable[i])].transform.parent = Pos_Char[i].transform;
					Obj_Actors[getIndexByName(charTable[i])].transform.position = Pos_Char[i].transform.position;
				}
			}
			else 
			{
			if(getIndexByName(charTable[i]) < 0)
				{
					myCharTableIndex[i] = i;
				}
				else
				{
					switch(getIndexByName(charTable[i]))
					{
						case 0 :
							myCharTableIndex[2] = i;
							break;
						case 1 :
							myCharTableIndex[1] = i;
							break;
						case 2 :
							myCharTableIndex[0] = i;
							break;
					}
				}
			}
		}

	}

	void PositionSetting()
	{
	int indexer = 0;
	int[] randVal = rndValGenerator(0, 3);
	for(int i = 0; i < charTable.Length; i++)
		{
			if(getIndexByName(charTable[i]) > 2 || (getIndexByName(charTable[i]) < 0 && i > 2))
			{
				if(i < 5)
				{
					Obj_CharIco[i].SetActive(true);
					Obj_UnderLine[i].SetActive(false);
				}

				int actorIndex = getIndexByName(charTable[i]) < 0 ? i : getIndexByName(charTable[i]);
				Obj_Actors[actorIndex].transform.parent = Pos_Char[i].transform;
				Obj_Actors[actorIndex].transform.position = Pos_Char[i].transform.position;
			}
			else
			{
				Obj_Ticket[i].transform.parent = Pos_Ticket[randVal[indexer]];
				Obj_Ticket[i].transform.position = Pos_Ticket[randVal[indexer]].transform.position;
				indexer++;
			}
		}
	}
	

	string getCharByIndex(int index)
	{
		string _char = string.Empty;

		switch(index)
		{
			case 0 :
				_char = "V";
				break;
			case 1 :
				_char = "W";
				break;
			case 2 :
				_char = "X";
				break;
			case 3 :
				_char = "Y";
				break;
			case 4 :
				_char = "Z";
				break;
		}

		return _char;
	}

	int getIndexByChar(string _char)
	{
		int _index = 0;

		switch(_char)
		{
			case "V" :
				_index = 0;
				break;
			case "W" :
				_index = 1;
				break;
			case "X" :
				_index = 2;
				break;
			case "Y" :
				_index = 3;
				break;
			case "Z" :
				_index = 4;
				break;
		}

		return _index;
	}

	int getIndexByName(string name)
	{
		int _index = -1;

		switch(name)
		{
			case "Pritevio" :		//0
				_index = 0;
				break;
			
			case "Boots" :		//1
				_index = 1;
				break;
			
			case "Isa" :		//2
				_index = 2;
				break;
			
			case "Benny" :		//3
				_index = 3;
				break;
			
			case "Tico" :		//4
				_index = 4;
				break;
			
			case "Swiper" :		//5
				_index = 5;
				break;
		}
		
		return _index;
	}
	int[] rndValGenerator(int min, int max)
	{
		int[] randVal = new int[max];

		//초기값(순차적)
		for(int i = min ; i < max ; i++)
		{
			randVal[i] = i;
		}

		for(int i=0; i<randVal.Length; i++)
		{
			int d = Random.Range(0, i + 1);

			int temp = randVal[i];
			randVal[i] = randVal[d];
			randVal[d] = temp;
		}

		return randVal;
	}
	void MoveEndAction()
	{
		StartCoroutine("endingAction");

	}
	IEnumerator endingAction()		//탑승 액션  진행 


	{		//도착 후 해야할 행위 

		//잡아둔 물리 효과는 initialize 
		Actors[gameCount].transform.GetChild(0).GetComponent<ActorChar>().useGravity = false;
		
		//차체 부모 이전 
		Vector3 originActorPos = Actors[gameCount].transform.position;

		Actors[gameCount].transform.parent = Pos_Char[myCharTableIndex[gameCount]];
		Actors[gameCount].transform.position = originActorPos;

		iTween.MoveTo(Actors[gameCount].transform.GetChild(0).gameObject, iTween.Hash("position", Pos_Char[myCharTableIndex[gameCount]], "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
		yield return new WaitForSeconds(0.3f);
		iTween.RotateTo(Obj_Door[myCharTableIndex[gameCount]], iTween.Hash("z", 0, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
		yield return new WaitForSeconds(1.0f);
		
		Snd_DoorClose.Play();
		
		yield return new WaitForSeconds(0.3f);
		
		GameObject cloneEff = Instantiate(Eff_Currect) as GameObject;

		cloneEff.transform.position = Eff_Currect.transform.position;
		cloneEff.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine("slowStart");
		
	
		yield return new WaitForSeconds(0.5f);
		// 칭찬 리액션 
		
		Dialog_CurrectReaction[gameCount].SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		ZoomOutCam();
		
		yield return new WaitForSeconds(0.5f);
		
		gameCount++;

		yield return new WaitForSeconds(1.0f);

		if(gameCount >= 3)
		{
			timerStop();
			
			Dialog_End.SetActive(true);
		}
		else
		{
			GameStart();
		}

	}

	// Update is called once per frame
	void Update () {
	

		if(!isStop)
		{
			stime += Time.deltaTime;

			if(stime >= waitTime)
			{
				int indexer = Random.Range(0, Dialog_Wait[gameCount].Obj.Length);
				Dialog_Wait[gameCount].Obj[indexer].SetActive(true);
				
				stime = 0.0f;
			}
		}	
	
#if(UNITY_EDITOR)
		
		if(Input.GetMouseButtonDown(0))
		{
			touchBegan(Input.mousePosition);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			touchRelease(Input.mousePosition);
		}
		
#endif
		
		if(Input.touchCount > 0)
		{
			
			for(int i = 0 ; i < Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);
				
				if(touch.phase == TouchPhase.Began)
				{
					touchBegan(touch.position);
					break;
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					touchRelease(touch.position);
					break;
				}
			}
		}
	}
	#region touchManagement
	void touchBegan(Vector3 position)
	{
		if(isSelectStart )
		{

			selectedTicket = GetTouchObject(position);
		


			if(selectedTicket != null)
			{
				//CACHE GAME INDEXER 

				string currCharIndex = getCharByIndex(myCharTableIndex[gameCount]);		

				//MISSION START TICKET SELECTED TRIGGER 
				timerStop();
				isSelectStart = false;
	
				GuideHand.SetActive(false);

				//타겟팅 에니메이션 중지
				for(int i = 0; i < Obj_Ticket.Length; i++)
				{
					iTween.Stop(Obj_Ticket[i]);
	
					iTween.ScaleTo(Obj_Ticket[i], iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
				}

				if(selectedTicket.name.Split('_')[0].Equals(currCharIndex))
				{
					StartCoroutine("Currect");
				}
				else
				{
					StartCoroutine("inCurrect");
				}
			}
		}
	}

	IEnumerator Currect()
	{
		Dialog_Currect[myCharTableIndex[gameCount]].SetActive(true);

		Eff_Appear[myCharTableIndex[gameCount]].SetActive(true);
		Obj_CharIco[myCharTableIndex[gameCount]].SetActive(true);
		Obj_UnderLine[myCharTableIndex[gameCount]].SetActive(false);

		selectedTicket.transform.parent = selectedTicket.transform.parent;

		iTween.MoveTo(Obj_TicketUI, iTween.Hash("position", Pos_Hide_TicketUI, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
	
		yield return new WaitForSeconds(2.0f);
		
		Eff_Around[myCharTableIndex[gameCount]].emit = true;

		bigWheel.speed = bigWheel_Speed * 2.5f;
		Snd_MoveWheel.Play();
		
		ActionCam.transform.parent = Root_ActionCam;
		
		ZoomOutCam();

		Root_Wheel.transform.eulerAngles = new Vector3(0, 0, 90);

		targetName = getCharByIndex(myCharTableIndex[gameCount]) + "_Type";

		yield return new WaitForSeconds(0.5f);


		if(!isTrigger)
		{
			//Trigger 판정을 중복 판정 실행을 방지 
			iTween.MoveTo(selectedTicket, iTween.Hash("position", Pos_ImpactTicket, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
			iTween.ScaleTo(selectedTicket, iTween.Hash("scale", Pos_ImpactTicket, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
		}
		yield return new WaitForSeconds(0.5f);
	}

	
	IEnumerator inCurrect()
	{
		Snd_Fail.Play();
		yield return new WaitForSeconds(1.0f);
		failCount++;
		
		if(failCount >= MaxFailCount)
		{
			isRemind = true;
			failCount = 0;
			
			QAStart();
		}
		else
			StartTicketSelect();
	}


	void touchRelease(Vector3 position)
	{
		
	}
	#endregion
	GameObject GetTouchObject(Vector3 position)
	{
		RaycastHit hit;
		GameObject selectedObj = null;
		Ray ray = UICam.ScreenPointToRay(position);
		if(Physics.Raycast(ray.origin, ray.direction * 10f, out hit ))
		{
			if(hit.collider.gameObject.tag.Equals("TouchAble"))
			{
				selectedObj = hit.collider.gameObject;
			}
		}

		return selectedObj;
	}
#region TriggerAction
	public void triggerEnter(GameObject obj)
	{
		if(obj != null && obj.tag.Equals("CollisionBox"))
		{
			if(obj.name.Equals(targetName))
			{
				isTrigger = true;

				iTween.MoveTo(ActionCam, iTween.Hash("position", Pos_GetInZoom, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
				iTween.RotateTo(ActionCam, iTween.Hash("rotation", Pos_GetInZoom, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
				
				iTween.MoveTo(selectedTicket, iTween.Hash("position", Pos_ExitTicket, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));

				StartCoroutine("slowStop");

			}
			Debug.Log(obj.name);
		}
	}

	IEnumerator slowStop_Real()
	{

		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - bigWheel_Speed/4;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - (bigWheel_Speed/4) * 2;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - (bigWheel_Speed/4) * 3;
		
		yield return new WaitForSeconds(0.2f);

		bigWheel.speed = 0.0f;
		Snd_MoveWheel.Stop();
		yield return new WaitForSeconds(1.2f);
		
		
	}

	IEnumerator slowStop()
	{
		Eff_Around[myCharTableIndex[gameCount]].emit = false;

		Actors[gameCount].transform.position = Pos_Ready.transform.position;

		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - bigWheel_Speed/4;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - (bigWheel_Speed/4) * 2;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - (bigWheel_Speed/4) * 3;
		
		yield return new WaitForSeconds(0.2f);
	
		bigWheel.speed = 0.0f;
		Snd_MoveWheel.Stop();
		yield return new WaitForSeconds(1.2f);
		
		
		//닫혀있는 기관차의 문을 열어준다
		Snd_DoorOpen.Play();
		iTween.RotateTo(Obj_Door[myCharTableIndex[gameCount]], iTween.Hash("z", -125, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.none));
		
		yield return new WaitForSeconds(1.5f);
		
		//캐릭터의 탑승유도 말풍선을 띄운다
		Dialog_MoveAction[gameCount].SetActive(true);
		Snd_Appear.Play();

	}

	IEnumerator slowStart()
	{
		targetName = string.Empty;
		
		yield return new WaitForSeconds(1.0f);
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - (bigWheel_Speed/4) * 3;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - (bigWheel_Speed/4) * 2;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed - bigWheel_Speed/4;
		
		yield return new WaitForSeconds(0.2f);
		
		bigWheel.speed = bigWheel_Speed;

		isTrigger = false;

		Snd_MoveWheel.Play();
	}
#endregion
	void SwitchOn()
	{
	}

	void SwitchOff()
	{
	}
}
