using UnityEngine;
using System.Collections;

public class FindPairCardGameCon_E301_C1 : SHGameBase {
	public GameObject[] cards;                       //전체 카드 배열
	public GameObject[] gameCardArray;               //게임에 나올 카드 배열
	public GameObject[] gameStartScenes;             //게임 시작화면
	public GameObject[] guideScenes;                 //카드 가이드화면
	public GameObject[] cardAnnounceScenes;          //카드 순서확인화면
	public GameObject gameDoneEff;

	public Transform cardStartTransform;             //초기 카드 배치위치
	public Transform cardShowTransform;              //정답 카드 보여지는 위치
	public Transform[] findSuccessCardTransforms;    //정답시 카드의 위치
	public Transform[] cardTransformsInGame;         //게임에서 카드의 위치
	public Transform cardOutTransform;               //카드가 퇴장되는 위치

	public AudioSource cardMoveSound;                //카드 이동사운드
	public AudioSource cardScatterSound;             //카드들 흩어지는 사운드
	public AudioSource successSound;                 //성공사운드
	public AudioSource failSound;                    //실패사운드
	public AudioSource flipBeginSound;               //플립 시작 사운드
	public AudioSource flipEndSound;                 //플립 종료시 사운드
	public AudioSource gameDoneSound;

	GameObject subtitleFollowCard;                   //자막이 따라붙을 카드
	private string subtitle = null;                  //자막용 문자열
	private string subtitleState = null;             //자막 상태 문자열
	private Rect subtitleRect;                       //자막용 사각형 범위

	public GUIStyle subtitleTextStyle = new GUIStyle();

	public string[] cardNames;
	public int[] cardIndexes;

	public int index;

	public int pairFindNum                 = 4;	    //정답 카드 갯수
	public int loopNum                     = 2;
	public float cardMoveTime              = 1.5f;	//카드 움직임 시간
	public float cardRotateTime            = 1f;	//카드 회전 시간
	public float cardShowTime              = 5f;	//카드 보여지는 시간
	public float cardMoveTerm              = 0.2f;	//카드간 움직이는 시간 딜레이
	int pairFindCnt                        = 0;	    //정답을 맞춘 카드 갯수
	int loopCnt                            = 0;
	GameObject[] compareCardArray          = new GameObject[2];	//정답확인을 위한 카드배열
	int compareCardArrayIndex              = 0;							//정답확인배열 인덱스
	Vector3 cardSize                       = Vector3.one;

	float subtitleTextWidth;
	float subtitleTextHeight;
	////////////////////////////////////////////////////////////////////////
	void Start () {
		ShuffleArray(cardIndexes);
		subtitleTextStyle.fontSize = Screen.height / 6;
		
		startScene.SetActive(true);
		
	} // end of function
	void Update () {
		if(Time.timeScale == 0){
			return;
		}
			
		if(isTouchEnable && GetTouch(gameCam, out ray) && Physics.Raycast(ray, out hit)){
			StartCoroutine("ProceedTouchResult");
		}
		
		CheckWaitTime();
	}
	IEnumerator ProceedTouchResult(){
		hitObj = hit.transform.gameObject;
		for(int i = 0; i < cards.Length; ++i)
		{	
			//화면에서 클릭을 통해 발견된 개체명이 카드 이름 중 하나에 해당하는 경우
			if(hitObj.name == cards[i].name)
			{
				StopScene(waitScenes);
				induceEff.SetActive(false);
				SetIsTouchDisable();
				SetWaitCheckTimeFloatMax();
				
				hitObj.collider.enabled = false;
			
				//compareCardArray 배열에 비교할 카드를 넣기 -> hitObj.transform.parent는 WrapCard임
				compareCardArray[compareCardArrayIndex] = hitObj.transform.parent.gameObject;
				compareCardArrayIndex++;
				cardAnnounceScenes[i].SetActive(true);
					
				OnSubtitle(i, null);
				subtitleRect = new Rect((Screen.width - subtitleTextWidth) * 0.5f, (Screen.height - subtitleTextHeight) * 0.5f, subtitleTextWidth, subtitleTextHeight);
					
				flipBeginSound.Play();
				
				//캐릭 회전 모션
				iTween.RotateBy(hitObj.transform.parent.gameObject, iTween.Hash("amount", Vector3.up * 0.5f, "time", cardRotateTime, "easetype", iTween.EaseType.easeOutElastic));
				//캐릭 플립 애니메이션 재생 기다림
				yield return new WaitForSeconds(cardRotateTime);
		
				yield return null;
				
				flipEndSound.Play();
					
				//카드확인창을 클릭하여 꺼질때까지 기다림
				while(true){
					if(cardAnnounceScenes[i].activeSelf){
						yield return null;
					} else {
						break;
					}
				}
				
				OffSubtitle();
				
				//compareCardArray에 쌓은 카드 갯수가 compareCardArray 크기에 도달하면
				if(compareCardArrayIndex == compareCardArray.Length){
					//비교했을 때 쌍이 맞으면
					if(compareCardArray[0].name == compareCardArray[1].name){
						Vector3[] cardOriginPositions = new Vector3[compareCardArray.Length];
						//맞춘 카드 날아가는 모션
						for(int j = 0; j < compareCardArray.Length; ++j){
							cardOriginPositions[j] = compareCardArray[j].transform.position;
							iTween.MoveTo(compareCardArray[j], iTween.Hash("position", findSuccessCardTransforms[j].position, "time", cardMoveTime));
							iTween.ScaleBy(compareCardArray[j], iTween.Hash("amount", findSuccessCardTransforms[j].localScale, "time", cardMoveTime));
						}
						//카드 움직임 완료를 기다림
						yield return new WaitForSeconds(cardMoveTime);				
		
						yield return null;
												
						foreach(GameObject go in compareCardArray){
							//성공 카드에 이펙트 생성
							GameObject successEffClone = GameObject.Instantiate(successEff, new Vector3(go.transform.position.x, go.transform.position.y, successEff.transform.position.z), successEff.transform.rotation) as GameObject;
							successEffClone.SetActive(true);
						}
						//정답 사운드 재생
						successSound.Play();
						//정답화면 로드
						cardAnnounceScenes[i].SetActive(true);
		
						cardSize = hitObj.renderer.bounds.size;
						
						float cardScreenPosY = gameCam.WorldToScreenPoint(hitObj.transform.position - cardSize.y * 0.5f * Vector3.up).y;

						OnSubtitle(i, null);
						subtitleRect = new Rect((Screen.width - subtitleTextWidth) * 0.5f, Screen.height - cardScreenPosY * 0.9f, subtitleTextWidth, subtitleTextHeight);

						while(true){
							if(cardAnnounceScenes[i].activeSelf){
								yield return null;
							} else {
								break;
							}
						}
						OffSubtitle();
		
						//카드 원상복구 모션
						for(int j = 0; j < compareCardArray.Length; ++j){
							iTween.MoveTo(compareCardArray[j], iTween.Hash("position", cardOriginPositions[j], "time", cardMoveTime));
							iTween.ScaleBy(compareCardArray[j], iTween.Hash("amount", new Vector3(1 / findSuccessCardTransforms[j].localScale.x, 1 / findSuccessCardTransforms[j].localScale.y, 1 / findSuccessCardTransforms[j].localScale.z), "time", cardMoveTime));
						}
						//카드 움직임 완료를 기다림
						yield return new WaitForSeconds(cardMoveTime);				
		
						yield return null;
		
						pairFindCnt++;
						if(pairFindCnt == pairFindNum){
							GameObject gameDoneEffClone = GameObject.Instantiate(gameDoneEff) as GameObject;
							gameDoneEffClone.SetActive(true);
							gameDoneSound.Play();
							yield return new WaitForSeconds(gameDoneSound.clip.length);

							loopCnt++;
							pairFindCnt = 0;
							if(loopCnt == loopNum){
								TrackPlayerInfo_EnglishLv03.EndGame(true);
								endScene.SetActive(true);
								gameObject.SetActive(false);
							} else {
								
								foreach(GameObject go in gameCardArray){
									iTween.MoveTo(go, iTween.Hash("position", cardOutTransform.position, "time", cardMoveTime));
									cardScatterSound.Play();
									yield return new WaitForSeconds(cardMoveTerm);
								}
								
								yield return new WaitForSeconds(cardMoveTime);				
								yield return null;
								
								StartCoroutine("SendCardsOnPositionAndPlayGameStartScene");

							}
						} else {
							induceEff.SetActive(true);
							SetIsTouchEnable();
							SetWaitCheckTimeNow();
						}
					//맞지 않으면
					} else {
						//틀림 사운드 재생
						failSound.Play();
		
						//틀린 카드들 뒤집음
						foreach(GameObject go in compareCardArray){
							iTween.RotateBy(go, iTween.Hash("amount", Vector3.up * 0.5f, "time", cardRotateTime, "easetype", iTween.EaseType.easeOutElastic));
							go.transform.FindChild(go.name).collider.enabled = true;
						}
						flipBeginSound.Play();
						
						//캐릭 플립 애니메이션 재생 기다림
						yield return new WaitForSeconds(cardRotateTime);
		
						yield return null;
					
						flipEndSound.Play();
						
						induceEff.SetActive(true);
						SetIsTouchEnable();
						SetWaitCheckTimeNow();
					}
					//카드 맞추기 배열의 인덱스를 리셋
					compareCardArrayIndex = 0;
				} else {
					induceEff.SetActive(true);
					SetIsTouchEnable();
					SetWaitCheckTimeNow();
				}
				break;
			} // end of if
		} // end of for
	}
	//화면에 자막 띄우기
	void OnGUI(){
		if(Time.timeScale == 0){
			return;
		}
		
		//자막 문자열 OnGUI
		if(subtitle != null){
			if(subtitleFollowCard != null){
				float subtitleScreenPosX = gameCam.WorldToScreenPoint(subtitleFollowCard.transform.position).x - subtitleTextWidth * 0.5f;
				float subtitleScreenPosY = Screen.height - gameCam.WorldToScreenPoint(subtitleFollowCard.transform.position - cardSize.y * 0.5f * Vector3.up).y;
				subtitleRect = new Rect(subtitleScreenPosX, subtitleScreenPosY, subtitleTextWidth, subtitleTextHeight);
			}
			GUI.Label(subtitleRect, subtitle, subtitleTextStyle);
		}
	} // end of function
	void ReadyToGame(){
		gameCardArray = new GameObject[pairFindNum * 2];
		for(int i = 0; i < pairFindNum; i++){
			gameCardArray[i] = cards[cardIndexes[i + loopCnt * pairFindNum]];
			gameCardArray[i + pairFindNum] = (GameObject)GameObject.Instantiate(gameCardArray[i]);
			gameCardArray[i + pairFindNum].name = gameCardArray[i].name;
		}
		 
		//카드들 섞음
		ShuffleArray(gameCardArray);
	} // end of function
	void ShowGuide(){
		StartCoroutine("ShowGuideCoroutine");
	} // end of function
	IEnumerator ShowGuideCoroutine(){
		index = 0;
		while(index < pairFindNum * loopNum){
			//카드 보여짐
			cards[cardIndexes[index]].transform.localScale = cardShowTransform.localScale;
			OnSubtitle(cardIndexes[index], cards[cardIndexes[index]]);
			iTween.MoveTo(cards[cardIndexes[index]], iTween.Hash("position", cardShowTransform.position, "time", cardMoveTime));
			cardMoveSound.Play();
			yield return new WaitForSeconds(cardMoveTime);
			yield return null;	
			
			//가이드 화면이 닫힐 때까지 기다림
			guideScenes[cardIndexes[index]].SetActive(true);
			while(true){
				if(guideScenes[cardIndexes[index]].activeSelf){
					yield return null;
				} else {
					break;
				}
			}
			yield return new WaitForSeconds(1f);
			
			//카드 퇴장
			iTween.MoveTo(cards[cardIndexes[index]], iTween.Hash("position", cardOutTransform.position, "time", cardMoveTime));
			cardMoveSound.Play();
			
			//카드 퇴장 기다림
			yield return new WaitForSeconds(cardMoveTime);
			yield return null;
			OffSubtitle();
			cards[cardIndexes[index]].transform.position = cardStartTransform.position;
			cards[cardIndexes[index]].transform.localScale = cardOutTransform.localScale;
			index++;
		}
		
		StartCoroutine("SendCardsOnPositionAndPlayGameStartScene");
	} // end of function
	
	IEnumerator SendCardsOnPositionAndPlayGameStartScene(){
		ReadyToGame();
		
		//모든 카드 배치 위치로
		int gameCardIndex = 0;
		foreach(GameObject go in gameCardArray){
			iTween.MoveTo(go, iTween.Hash("position", cardTransformsInGame[gameCardIndex].position, "time", cardMoveTime));
			gameCardIndex++;
			cardScatterSound.Play();
			yield return new WaitForSeconds(cardMoveTerm);
		}
		
		//카드 도착 기다림
		yield return new WaitForSeconds(cardMoveTime);
		yield return null;	
			
		//카드가 도착하면 게임시작
		gameStartScenes[loopCnt].SetActive(true);
	} // end of function
	
	void RotateBackAllShowCards(){
		StartCoroutine("RotateBackAllShowCardsCoroutine");
	} // end of function
	
	IEnumerator RotateBackAllShowCardsCoroutine(){
		yield return new WaitForSeconds(cardShowTime);
		yield return null;
		
		//최초 기본 이미지 표시를 보여줄 카드 수에 상관없이 일괄 표시
		foreach(GameObject go in gameCardArray){
			iTween.RotateBy(go, iTween.Hash("amount", Vector3.up * 0.5f, "time", cardRotateTime, "easetype", iTween.EaseType.easeOutElastic));
		}
		flipBeginSound.Play();
		
		//캐릭 플립 애니메이션 재생 기다림
		yield return new WaitForSeconds(cardRotateTime);

		yield return null;
	
		flipEndSound.Play();
		
		induceEff.SetActive(true);
		SetIsTouchEnable();
		SetWaitCheckTimeNow();
	} // end of function
	
	void OnSubtitle(int i, GameObject p_subtitleFollowCard){
		subtitle = cardNames[i];
		subtitleTextWidth = subtitleTextStyle.CalcSize(new GUIContent(subtitle)).x + subtitleTextStyle.fontSize * 0.5f;
		subtitleTextHeight = subtitleTextStyle.fontSize * 1.3f;
		//subtitleFollowCard에 따르게 하고 싶으면 매번 최신 위치를 갱신하되, 그렇지 않다면 미리 계산해 놓은 위치로 고정
		subtitleFollowCard = p_subtitleFollowCard;
		if(subtitleFollowCard != null){
			cardSize = subtitleFollowCard.transform.FindChild(subtitleFollowCard.name).collider.bounds.size;
		}
	} // end of function
	void OffSubtitle(){
		subtitle = null;
		subtitleFollowCard = null;
	} // end of function
	//배열 섞기 함수
	void ShuffleArray<T>(T[] array){
		for(int i = 0; i < array.Length; i++){
			int random1 = Random.Range(0, array.Length);
			int random2 = Random.Range(0, array.Length);
			T temp = array[random1];
			array[random1] = array[random2];
			array[random2] = temp;
		}
	} // end of function
} // end of class
