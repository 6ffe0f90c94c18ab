/*
 * Handles touch input for a find-the-item game. Input is ignored until an ActionStart message
 * arrives, which also starts the timer and the action item player. Each new touch is raycast from
 * cam: a hit on a collider tagged CollisionBox counts as a success, and any other hit spawns a
 * fail effect at the hit point. GameEnd runs after gameSuccessCount successes or on a SetEndMode
 * message, and it stops both timers and tells the action player.
 */
using UnityEngine;

public class E301G2_ControllerGame : MonoBehaviour {

	public Camera cam;
	public GameObject actionItemPlayer;

	public GameObject timerSystem;
	public GameObject effectFail;
	public int gameSuccessCount = 7;		

	RaycastHit hit;
	GameObject hitObj;
	bool bActionStart;
	bool bGameEnd;
	int successCount = 0;

	void Start()
	{
		actionItemPlayer.SendMessage("GameStart",SendMessageOptions.RequireReceiver);
	}

	void Update()
	{
		if(bActionStart == false){
			return;
		}

		if(Input.touchCount > 0){
			// Uses only the most recent touch, and only on the frame it begins.
			if(Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Began){
				CheckProcess();
			}
		}		
	}

	void CheckProcess()
	{
		if(isItemClicked()){			
			// The parent of the hit collider must carry E301G2_CheckItem for the success step to
			// read its index.
			hitObj = hit.transform.parent.gameObject;			
			if(hit.transform.CompareTag("CollisionBox")){
				SetSuccessStep();
			}else{
				SetFailStep();
			}
		}
	}

	bool isItemClicked()
	{
		Ray ray = cam.ScreenPointToRay(Input.GetTouch(Input.touchCount-1).position);
		// Casts up to 10000 units.
		if(Physics.Raycast(ray,out hit, 10000)){
			return true;
		}
		return false;
	}

	void ActionStart()
	{
		bActionStart = true;
		timerSystem.SendMessage("TimerStart",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("TimerStart",SendMessageOptions.RequireReceiver);
	}

	void ActionStop()
	{
		bActionStart = false;
	}

	void SetEndMode(bool isSuccess)
	{	
		// Ignores end requests once GameEnd has run.
		if(bGameEnd == true){
			return;
		}		
		GameEnd();
	}

	void SetSuccessStep()
	{
		successCount++;
		hitObj.SendMessage("SetSuccess",SendMessageOptions.RequireReceiver);
		// The index is sent before SetSuccessStep so the success action can use it.
		actionItemPlayer.SendMessage("SetIndex",hitObj.GetComponent<E301G2_CheckItem>().index,SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("SetSuccessStep",SendMessageOptions.RequireReceiver);

		if(successCount >= gameSuccessCount){			
			GameEnd();
		}		
	}

	void GameEnd()
	{
		bGameEnd = true;
		timerSystem.SendMessage("TimerStop",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("TimerStop",SendMessageOptions.RequireReceiver);
		actionItemPlayer.SendMessage("GameEnd",SendMessageOptions.RequireReceiver);
	}

	void SetFailStep()
	{
		GameObject tmp =  Instantiate(effectFail,hit.point,Quaternion.identity) as GameObject;
		tmp.SetActive(true);
	}

}
