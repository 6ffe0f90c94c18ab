/*
 * Runs spot-the-right-item rounds. SettingGameItems counts the round, hides every item, puts
 * answerItem in a random slot, fills the other slots with random wrong items and places each at
 * its slot transform; ShowItemArray reveals them. Taps are ignored until TouchEnable arrives. A
 * correct tap plays that slot's action, or endActionItem on the last round, and GameRestart deals
 * again. A tap on a wrong item plays the failure action for its slot.
 */
using UnityEngine;

public class SpotCorrectLoadCon_S102_C1 : MonoBehaviour {
    
	public GameObject[] gameCharacters;
	public Transform[] gameCharactersOriginPos;
	public GameObject answerItem;
	public GameObject[] wrongItems;
	public Transform[] itemsTransform;
	public GameObject[] actionItems;
	public GameObject[] failActionItems;
	public GameObject[] startActionItems;
	public GameObject[] effActionItems;
	public GameObject endActionItem;
	public GameObject[] introCutScenes;

	public int gamePlayNum;
	public Camera cam;

	private bool isEnableTouch = true;
	private int answerIndex;
	private int arrayIndex;
	/// <summary>
	/// Rounds dealt so far; it is already 1 after Start.
	/// </summary>
	private int gamePlayCnt = 0;
	/// <summary>
	/// Slot index to the object shown there; actionItems, failActionItems and effActionItems use
	/// the same slot index.
	/// </summary>
	private GameObject[] itemArray;

	
	// Use this for initialization
	void Start () {
		itemArray = new GameObject[itemsTransform.Length];
		
		isEnableTouch = false;
		SettingGameItems();
		startActionItems[0].SendMessage("ActionStart", SendMessageOptions.RequireReceiver); //start
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && isEnableTouch)
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 100f))
			{
				//일시 정지 시 터치 무시
				if(Time.timeScale == 0)
					return;
				
				// Taps lock before judging; only a tap on empty ground or a later TouchEnable
				// unlocks them.
				isEnableTouch = false;
				
				if(hit.transform.gameObject == answerItem)
				{
					//별 없애고
					gameObject.SendMessage("TwinkleStop", SendMessageOptions.RequireReceiver);

					//몇번만 진행할 경우 멈추게
					if(gamePlayNum == gamePlayCnt)
					{
						endActionItem.SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
						return;
					}
					
					//정답 자리의 효과 나갑니다
					actionItems[answerIndex].SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
				}
				else
				{
					//등장 아이템이 어디인지 찾아서 그놈에 대해 액션 진행
					for(int i=0; i<itemArray.Length; i++)
					{
						// One wrong item can fill several slots; the loop stops at the lowest such
						// slot, so that slot's failure action plays.
						if(hit.transform.gameObject == itemArray[i])
						{
							gameObject.SendMessage("TwinkleStop", SendMessageOptions.RequireReceiver);
							failActionItems[i].SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
							return;
						}
					}
					
					//오답 자리도 아닐 경우 - 바닥
					isEnableTouch = true;
					
					return;
				}
			}
		}
	}
	
	//정답 자리와 틀린 자리를 정하고 초기화 해 준다
	void SettingGameItems()
	{
		gamePlayCnt = gamePlayCnt + 1;
		
		answerItem.SetActive(false);
		for(int i=0; i<wrongItems.Length; i++)
		{
			wrongItems[i].SetActive(false);
		}
		
		// The integer Random.Range excludes its upper bound, giving a slot from 0 to Length-1.
		answerIndex = Random.Range(0, itemArray.Length);
		
		//initialize
		//정답 배열
		itemArray[answerIndex] = answerItem;
		itemArray[answerIndex].transform.position = itemsTransform[answerIndex].position; //위치 리셋
		
		//정답이 아닌 자리엔 오답 중 아무거나 한개 집어 넣는다
		for(int i=0; i<itemArray.Length; i++)
		{
			if(i != answerIndex)
			{
				// Picks with repetition; an object chosen for two slots ends at the later slot's
				// position.
				itemArray[i] = wrongItems[Random.Range(0, wrongItems.Length)];
				itemArray[i].transform.position = itemsTransform[i].position; //위치 리셋
			}
		}

		//등장 캐릭 초기화
		for(int i=0; i<gameCharacters.Length; i++)
		{
			gameCharacters[i].transform.position = gameCharactersOriginPos[i].position;
		}
	}

	//배열에 담겨 있는 캐릭터들 다시 활성화
	void ShowItemArray()
	{
		for(int i=0; i<itemArray.Length; i++)
			itemArray[i].SetActive(true);
	}

	void PlayIntroCutSceneInSequence ()
	{
		// Indexed by round count, so the array needs more entries than rounds; an empty entry is
		// skipped.
		if (introCutScenes[gamePlayCnt])
			introCutScenes[gamePlayCnt].SetActive (true);
	}

	//주사위 표시 나오기 시작
	void EffActionStart()
	{
		effActionItems[answerIndex].SendMessage("ActionStart", SendMessageOptions.RequireReceiver);
	}

	//게임 반복
	void GameRestart()
	{
		//다시 주머니를 오가며 등장 캐릭 테스트
		isEnableTouch = false;
		SettingGameItems();
		startActionItems[1].SendMessage("ActionStart", SendMessageOptions.RequireReceiver);//restart
	}
	
	//아이템 걸으면서 다른 곳으로 가기 끝났을 경우, 다시 터치하게 하기
	void TouchEnable ()
	{
		// Twinkling restarts together with touch; both are stopped again on a judged tap.
		isEnableTouch = true;
		gameObject.SendMessage("TwinkleStart", SendMessageOptions.RequireReceiver);
	}
}
