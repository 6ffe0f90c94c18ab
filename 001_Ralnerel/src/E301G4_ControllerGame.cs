/*
 * Drives the colour-matching game. Play starts only when the guide sends ActionStart. Each new
 * touch is raycast, and a CollisionBox hit counts as correct only if its item index equals the
 * index of the front paper in gameItemMag. A correct touch flies the front paper to the touched
 * button and removes it from the queue, and a wrong one is passed to the action player as a fail.
 * SetEndMode runs once, whether it comes from the timer, the item manager or the third fail.
 */
using UnityEngine;

public class E301G4_ControllerGame : MonoBehaviour {

	public Camera cam;
	public GameObject actionItemPlayer;
	public GameObject timerSystem;
	public GameObject guideMag;

	public E301G4_GameItemManager gameItemMag;
	public GameObject[] guideEffect;

	RaycastHit hit;
	GameObject hitObj;
	bool bActionStart;
	bool bGameEnd;

	void Start()
	{
		GameStart();
	}

	void Update()
	{
		// Input is ignored before the guide finishes and after the game ends.
		if(bGameEnd == true || bActionStart == false){
			return;
		}

		if(Input.touchCount > 0){
			if(Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Began){
				CheckProcess();
			}
		}		
	}

	void CheckProcess()
	{
		if(isItemClicked()){
			hitObj = hit.transform.gameObject;			
			// A hit on anything without the CollisionBox tag is ignored rather than counted as a
			// fail.
			if(hit.transform.CompareTag("CollisionBox")){					

				if(hitObj.GetComponent<E301G4_GameItem>().index == gameItemMag.GetTopIndex()){
					SetSuccessStep();
				}else{					
					SetFailStep();
				}									
			}
		}
	}

	bool isItemClicked()
	{
		Ray ray = cam.ScreenPointToRay(Input.GetTouch(Input.touchCount-1).position);
		if(Physics.Raycast(ray,out hit, 10000)){
			return true;
		}
		return false;
	}

	void SetEndMode(bool isSuccess)
	{
		// Only the first end request takes effect. It hides the guides, shows the end message,
		// stops both timers and reports the result.
		if(bGameEnd == true){
			return;
		}
		SetGuide(false);
		bGameEnd = true;
		guideMag.SendMessage("GameEnd",isSuccess,SendMessageOptions.RequireReceiver);
		timerSystem.SendMessage("TimerStop",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("TimerStop",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("GameEnd",isSuccess,SendMessageOptions.RequireReceiver);

		TrackPlayerInfo_EnglishLv03.EndGame(isSuccess);
	}

	void GameStart()
	{
		actionItemPlayer.SendMessage("GameStart",SendMessageOptions.RequireReceiver);
	}	

	void SetSuccessStep()
	{
		// Order matters here: the move is sent to clone[0] before RemoveTopObject drops that clone
		// from the queue. The paper takes the touched button's position and scale, and emptying
		// the queue may itself call SetEndMode.
		gameItemMag.SendMessage("MovePos",hitObj.transform,SendMessageOptions.RequireReceiver);
		gameItemMag.RemoveTopObject();
		hitObj.SendMessage("SetSuccess",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("SetSuccessStep",SendMessageOptions.RequireReceiver);
	}

	void SetFailStep()
	{
		actionItemPlayer.SendMessage("SetFailStep",SendMessageOptions.RequireReceiver);
	}

	void ActionStart()
	{
		bActionStart = true;
		timerSystem.SendMessage("TimerStart",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("TimerStart",SendMessageOptions.RequireReceiver);
		SetGuide(true);
	}

	void ActionStop()
	{		
		bActionStart = false;
		SetGuide(false);
	}

	void SetGuide(bool isActive)
	{
		for(int i=0; i<guideEffect.Length; i++){
			guideEffect[i].SetActive(isActive);
		}
	}
}
