/*
 * Runs a two-round letter quiz around a spinning ride. Tickets are shuffled into slots. Once the
 * trigger gate is open, triggerEnter records a letter from an object name's prefix into
 * charTable[gameCount]. It then zooms the camera in, stops the ride and shows the question dialog
 * for that letter. During ticket selection, a touched ticket whose name prefix matches the letter
 * lights that letter's LED and advances the round. A wrong pick counts toward MaxFailCount and,
 * once that count is reached, shows the question again. After the second correct round, a camera
 * tour plays and RidingHorse places both characters at the slots for their letters. EndingAction
 * saves the two letters to PlayerPrefs. GameStart, StartTicketSelect, TicketPopUI and EndingAction
 * are not called from this class. While selection runs, an idle timer shows a random wait dialog
 * every waitTime seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController_e212w4g1 : MonoBehaviour {
	public ObjectSpin rotObj;
	public GameObject ActionPritevio;
	public GameObject ActionBoots;
	public GameObject ActionCam;
	public Camera UiCam;
	public Transform Pos_Zoom;
	public Transform Pos_Origin;

	public GameObject[] Obj_Tickets;
	public Transform[] Pos_Ticket;
	/// <summary>
	/// Holds the letter for each round, indexed by gameCount; Start replaces it with a two-slot
	/// array.
	/// </summary>
	public string[] charTable;

	public GameObject Obj_UIPanal;
	public Transform Pos_UIPop;
	public Transform Pos_UIHide;

	public GameObject Dialog_GameStart;
	public GameObject[] Dialog_QA;		// 순서대로 V Pritevio -> W Boots
	private int gameCount = 0;
	/// <summary>
	/// Example: with 3, every third wrong pick shows the question again instead of reopening
	/// selection.
	/// </summary>
	public int MaxFailCount = 0;
	private int failCount = 0;
	private GameObject selectedTicket;

	private bool isSelectStart = false;
	private string targetChar = string.Empty;

	public GameObject GuideHand;
	public GameObject[] Dialog_Currect;
	public GameObject[] Eff_Appear;
	public GameObject[] Obj_CharIco;
	public GameObject[] Obj_UnderLine;
	public GameObject[] Obj_LEDOn;
	public AudioSource Snd_Fail;
	public AudioSource Snd_Appear;
	public AudioSource Snd_Appear2;
	public AudioSource Snd_LEDOn;
	/// <summary>
	/// Blocks triggerEnter once both rounds are done.
	/// </summary>
	private bool gameclear = false; // True일때는 통과와 LED 불 처리를 통과해야합니다.
	public Transform[] Pos_CamAction;
	public GameObject Dialog_Chickin;
	public Transform[] RidingPoisition;
	public GameObject[] Dialog_ending;
	public GameObject[] Dialog_Fail;
	public GameObject[] Dialog_Wait;

	public GameObject Eff_Currect;
	public AudioSource Snd_RunMerry;

	public float triggerTime;
	/// <summary>
	/// Opens triggerEnter's gate; it becomes true triggerTime seconds after GameStart and closes
	/// after one use.
	/// </summary>
	private bool trigger = false;

	/// <summary>
	/// Idle seconds since the last reminder; it counts only while isStop is false.
	/// </summary>
	private float stime = 0.0f;
	private bool isStop = true;
	public float waitTime;
	/// <summary>
	/// Set when the question is reshown after fails so that TicketPopUI skips re-popping the panel;
	/// StartTicketSelect clears it.
	/// </summary>
	private bool isRemind = false;

	void Start(){
		charTable = new string[2];

		int[] rndVal = rndValGenerator(0, 5);
		TicketSetting();

		// Clears letters saved by an earlier run until EndingAction writes new ones.
		PlayerPrefs.DeleteKey("e212w4_PritevioChar");
		PlayerPrefs.DeleteKey("e212w4_BootsChar");

		Dialog_GameStart.SetActive(true);
		Snd_RunMerry.Play();
	}

	void TicketSetting(){
		// A permutation of 0–4, so Obj_Tickets can hold at most five tickets and Pos_Ticket needs
		// at least five slots.
		int[] rndIndex = rndValGenerator(0, 5);
		for(int i=0; i < Obj_Tickets.Length; i++){
			Obj_Tickets[i].transform.parent = Pos_Ticket[rndIndex[i]];
			Obj_Tickets[i].transform.position = Pos_Ticket[rndIndex[i]].transform.position;
		}
	}

	void Update(){

		if(!isStop){
			stime += Time.deltaTime;
			// Example: with waitTime 5, a random wait dialog shows every 5 s until a ticket is
			// touched and timerStop runs.
			if(stime >= waitTime){
				int rndIndex = Random.Range(0, Dialog_Wait.Length);
				Dialog_Wait[rndIndex].SetActive(true);
				stime = 0f;
			}
		}

		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; ++i)
			{
				Touch touch = Input.GetTouch(i);
				// 터치 시작
				if (touch.phase == TouchPhase.Began)
				{
					touchBegan(touch.position);
					break;
				}
				// 터치 종료
				else if (touch.phase == TouchPhase.Ended)
				{
					touchRelease(touch.position);
					break;
				}
			}
		}
	}


	void touchBegan(Vector3 position){
		// Touches count only during selection, and the flag is cleared right away so one ticket
		// per attempt is judged.
		if(isSelectStart){
			selectedTicket = GetTouchObject(position);

			if(selectedTicket != null){
				timerStop();
				isSelectStart = false;
				GuideHand.SetActive(false);

				// Ticket Anim Stop
				for(int i=0; i<Obj_Tickets.Length; i++){
					iTween.Stop(Obj_Tickets[i]);
					iTween.ScaleTo(Obj_Tickets[i], iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
				}

				// Compares the name's text before the first '_' with the round's letter, so "V_x"
				// matches "V".
				if(selectedTicket.name.Split('_')[0].Equals(targetChar)){
					StartCoroutine("Currect");
				}else{
					StartCoroutine("inCurrect");
				}
			}
		}
	}

	void touchRelease(Vector3 position){

	}

	GameObject GetTouchObject(Vector3 position){

		RaycastHit hit;
		GameObject obj = null;

		Ray ray = UiCam.ScreenPointToRay (position);
		if( Physics.Raycast(ray.origin, ray.direction * 10, out hit)){	// ray.origin
			if(hit.collider.gameObject.tag.Equals("TouchAble")){
				obj = hit.collider.gameObject;
			}
		}
		return obj;
	}

	/// <summary>
	/// Disables the object's collider and closes the gate so one object sets the letter only once
	/// per round. The object's name prefix becomes the round's letter.
	/// </summary>
	public void triggerEnter(GameObject obj){
		if(obj != null && !gameclear && trigger){
			obj.collider.enabled = false;
			trigger = false;

			targetChar = obj.name.Split('_')[0];
			charTable[gameCount] = targetChar;
			StartCoroutine("slowStop_Real");
		}
	}
	
	void triggerTimerStart(){
		StartCoroutine("Scheduler_triggerTimerStart");
	}

	IEnumerator Scheduler_triggerTimerStart(){
		yield return new WaitForSeconds(triggerTime);
		trigger = true;
	}

	void triggerTimerStop(){
		StopCoroutine("Scheduler_triggerTimerStart");
		trigger = false;
	}

	void timerStart(){
		stime = 0.0f;
		isStop = false;
	}

	void timerStop(){
		isStop = true;
		stime = 0.0f;
	}

	/// <summary>
	/// Every per-letter array here is indexed through getIndexByChar, so each needs entries for the
	/// letters in play.
	/// </summary>
	IEnumerator Currect(){
		Dialog_Currect[getIndexByChar(targetChar)].SetActive(true);
		Eff_Appear[getIndexByChar(targetChar)].SetActive(true);
		Obj_CharIco[getIndexByChar(targetChar)].SetActive(true);
		Obj_UnderLine[getIndexByChar(targetChar)].SetActive(false);

		selectedTicket.transform.parent = selectedTicket.transform.parent;

		// Slides the ticket panel off screen.
		iTween.MoveTo(Obj_UIPanal, iTween.Hash(
			"position", Pos_UIHide,
			"time", 0.5f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));

		yield return new WaitForSeconds(2.0f);
		Snd_LEDOn.Play();
		selectedTicket.SetActive(false);
		Obj_LEDOn[getIndexByChar(targetChar)].SetActive(true);

		yield return new WaitForSeconds(1.0f);

		GameObject cloneEff = Instantiate(Eff_Currect) as GameObject;
		cloneEff.transform.position = Eff_Currect.transform.position;
		cloneEff.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		Snd_RunMerry.Play();
		rotObj.SendMessage("StartAction", SendMessageOptions.DontRequireReceiver);
		
		iTween.MoveTo(ActionCam, iTween.Hash(
			"position", Pos_Origin,
			"time", 1f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));
		iTween.RotateTo(ActionCam, iTween.Hash(
			"rotation", Pos_Origin,
			"time", 1f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));
		
		// Game
		yield return new WaitForSeconds(1.5f);
		// Round 0 leads back to the start dialog; after round 1 the ending sequence runs and
		// gameclear stops further triggers.
		gameCount++;
		if(gameCount < 2){
			Dialog_GameStart.SetActive(true);
		}else{
			// gameclear
			timerStop();
			Debug.Log("Clear");

			// Ending
			gameclear = true;
			yield return new WaitForSeconds(1.5f);

			Snd_Appear2.Play();
			// The camera visits Pos_CamAction[0] and then [1], 1.5 s apart, before the ride stops
			// and the riding scene begins.
			iTween.MoveTo(ActionCam, iTween.Hash(
				"position", Pos_CamAction[0],
				"time", 1f,
				"easeType", iTween.EaseType.easeOutSine,
				"looptype", iTween.LoopType.none));
			iTween.RotateTo(ActionCam, iTween.Hash(
				"rotation", Pos_CamAction[0],
				"time", 1f,
				"easeType", iTween.EaseType.easeOutSine,
				"looptype", iTween.LoopType.none));

			yield return new WaitForSeconds(1.5f);
			Snd_Appear.Play();
			iTween.MoveTo(ActionCam, iTween.Hash(
				"position", Pos_CamAction[1],
				"time", 3f,
				"easeType", iTween.EaseType.easeOutSine,
				"looptype", iTween.LoopType.none));
			iTween.RotateTo(ActionCam, iTween.Hash(
				"rotation", Pos_CamAction[1],
				"time", 3f,
				"easeType", iTween.EaseType.easeOutSine,
				"looptype", iTween.LoopType.none));

			// chicka chicka boom boom
			yield return new WaitForSeconds(2f);
			Snd_RunMerry.Stop();
			rotObj.SendMessage("StopAction", SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(1f);
			Dialog_Chickin.SetActive(true);
			RidingHorse();
		}
	}

	/// <summary>
	/// Timeline: fail sound, a random fail dialog at 0.5 s, then the fail check at 1.5 s.
	/// </summary>
	IEnumerator inCurrect(){
		Snd_Fail.Play();

		yield return new WaitForSeconds(0.5f);
		int rndIndex = Random.Range(0, Dialog_Fail.Length);
		Dialog_Fail[rndIndex].SetActive(true);

		yield return new WaitForSeconds(1f);
		failCount++;
		if(failCount >= MaxFailCount){
			isRemind = true;
			failCount = 0;
			// The question for the current round's letter shows again, because gameCount has not
			// advanced after a wrong pick.
			Dialog_QA[getIndexByChar(charTable[gameCount])].SetActive(true);
		}else{
			// Start TicketSelect
			StartTicketSelect();
		}
	}

	void RidingHorse(){
		// Each character is parented to its riding slot's parent, then given that slot's world
		// position and rotation. charTable[0] picks pritevio's slot and charTable[1] picks boots's
		// slot.
		ActionPritevio.transform.parent = RidingPoisition[getIndexByChar(charTable[0])].transform.parent;
		ActionBoots.transform.parent = RidingPoisition[getIndexByChar(charTable[1])].transform.parent;
		ActionPritevio.transform.position = RidingPoisition[getIndexByChar(charTable[0])].transform.position;
		ActionBoots.transform.position = RidingPoisition[getIndexByChar(charTable[1])].transform.position;
		ActionPritevio.transform.rotation = RidingPoisition[getIndexByChar(charTable[0])].transform.rotation;
		ActionBoots.transform.rotation = RidingPoisition[getIndexByChar(charTable[1])].transform.rotation;
		rotObj.SendMessage("StartAction", SendMessageOptions.DontRequireReceiver);
	}

	void EndingAction(){
		StartCoroutine("Scheduler_EndingAction");
	}

	IEnumerator Scheduler_EndingAction(){
		// Stores both round letters under the keys that Start deletes.
		PlayerPrefs.SetString("e212w4_PritevioChar", charTable[0]);
		PlayerPrefs.SetString("e212w4_BootsChar", charTable[1]);
		Snd_Appear.Play();
		Snd_RunMerry.Play();

		iTween.MoveTo(ActionCam, iTween.Hash(
			"position", Pos_Origin,
			"time", 1.5f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));
		iTween.RotateTo(ActionCam, iTween.Hash(
			"rotation", Pos_Origin,
			"time", 1.5f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));

		yield return new WaitForSeconds(2f);
		Dialog_ending[0].SetActive(true);
	}

	void GameStart(){
		triggerTimerStart();
	}

	void StartTicketSelect(){
		// Starts the idle timer and the ticket pulse, and reopens touch selection.
		timerStart();
		GuideHand.SetActive(true);
		isSelectStart = true;
		for(int i=0; i<Obj_Tickets.Length; i++){
			iTween.ScaleTo(Obj_Tickets[i], iTween.Hash(
				"x", 1.15f,
				"y", 1.15f,
				"time", 0.5f,
				"easeType", iTween.EaseType.easeInOutSine,
				"looptype", iTween.LoopType.pingPong));
		}
		isRemind = false;
	}

	void TicketPopUI(){
		if(!isRemind){
			Snd_Appear.Play();
			iTween.MoveTo(Obj_UIPanal, iTween.Hash(
				"position", Pos_UIPop,
				"time", 0.5f,
				"easeType", iTween.EaseType.easeOutBack,
				"looptype", iTween.LoopType.none));
		}
	}

	/// <summary>
	/// Inverse of getIndexByChar; indexes outside 0–4 return an empty string.
	/// </summary>
	string getCharByIndex(int index){
		string target = string.Empty;
		switch(index){
		case 0:
			target = "V";
			break;
		case 1:
			target = "W";
			break;
		case 2:
			target = "X";
			break;
		case 3:
			target = "Y";
			break;
		case 4:
			target = "Z";
			break;
		}
		return target;
	}

	/// <summary>
	/// Letters outside V–Z map to 0, the V slot.
	/// </summary>
	int getIndexByChar(string _char){
		int target = 0;
		switch(_char){
		case "V":
			target = 0;
			break;
		case "W":
			target = 1;
			break;
		case "X":
			target = 2;
			break;
		case "Y":
			target = 3;
			break;
		case "Z":
			target = 4;
			break;
		}
		return target;
	}

	/// <summary>
	/// Names outside the six listed map to 0.
	/// </summary>
	int getIndexByName(string name){
		int target = 0;
		switch(name){
		case "Pritevio":
			target = 0;
			break;
		case "Boots":
			target = 1;
			break;
		case "Isa":
			target = 2;
			break;
		case "Benny":
			target = 3;
			break;
		case "Tico":
			target = 4;
			break;
		case "Swiper":
			target = 5;
			break;
		}
		return target;
	}

	/// <summary>
	/// Fills each index from min to max − 1 with its own value, then swaps each position with a
	/// random one at or before it. Example: (0, 5) might yield {3, 0, 4, 1, 2}.
	/// </summary>
	private int[] rndValGenerator(int min, int max){
		int[] intArr = new int[max];
		for(int i=min; i < max; i++){
			intArr[i] = i;
		}
		for(int i=0; i < intArr.Length; i++){
			int rndIndex = Random.Range(0, i + 1);
			int temp = intArr[i];
			intArr[i] = intArr[rndIndex];
			intArr[rndIndex] = temp;
		}
		return intArr;
	}


	/// <summary>
	/// Zooms the camera to Pos_Zoom. After 1 s the music and ride stop, and 0.5 s later the current
	/// letter's question appears.
	/// </summary>
	IEnumerator slowStop_Real(){
		iTween.MoveTo(ActionCam, iTween.Hash(
			"position", Pos_Zoom,
			"time", 1f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));
		iTween.RotateTo(ActionCam, iTween.Hash(
			"rotation", Pos_Zoom,
			"time", 1f,
			"easeType", iTween.EaseType.easeOutSine,
			"looptype", iTween.LoopType.none));

		yield return new WaitForSeconds(1f);
		Snd_RunMerry.Stop();
		rotObj.SendMessage("StopAction", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.5f);
		Dialog_QA[getIndexByChar(charTable[gameCount])].SetActive(true);
	}
}
