/*
 * Drives one step of a mini-game. A success or fail call restarts the TimeCheck coroutine. When
 * bActionStart is set, that coroutine moves the actor to a neighbouring position, shows the acorn
 * after delayTime, and after TrunOnTime more activates nextStep and hides currentStep. The actor's
 * position index (0, 1 or 2) is kept in PlayerPrefs under "102_Position", so it carries over
 * between steps and sessions.
 */
using UnityEngine;
using System.Collections;

public class E102w2GamePosition : MonoBehaviour {
	
	public ActorBase actor;

	public GameObject movePosition1;
	public GameObject movePosition2;
	public GameObject movePosition3;

	public bool bJumpMode;
	public float movespeed = 4.0f;
	public float TrunOnTime = 2.0f;
	public float delayTime;
	private bool bActionStart;

	public float yTrans = 0.01f;
	public GameObject currentStep;
	public GameObject nextStep;
	public int temp;

	public GameObject acorn; 

	public bool bSuccessAction = true;

	void Start ()
	{
		actor.Rotate( actor.transform.rotation.eulerAngles );
	}	
	
	/// <summary>
	/// With the default yTrans of 0.01 and Unity's default fixed step of 0.02 s, the acorn falls
	/// 0.5 units per second, even while it is hidden.
	/// </summary>
	void FixedUpdate()
	{
        //도토리 내려가는 이펙트
		acorn.transform.position = new Vector3( acorn.transform.position.x, acorn.transform.position.y - yTrans, acorn.transform.position.z );
	}
	
	void ResetData()
	{
		actor.Rotate( actor.transform.rotation.eulerAngles );
	}

    //도토리다음스텝으로지층회전
    IEnumerator TimeCheck()
    {
		// Polls once per frame. bActionStart is cleared after the acorn appears, so the sequence
		// runs once per trigger.
		while(true)
		{
			if(bActionStart)
			{
				ActionPlay_Sound();
				Debug.Log("=====================0====================================================");
				yield return new WaitForSeconds(delayTime);
				acorn.SetActive( true );
				bActionStart = false;
				yield return new WaitForSeconds(TrunOnTime);
				Debug.Log("ActorMoveReverse bActionStart");
				nextStep.SetActive(true);
				currentStep.SetActive(false);	
			}

			yield return (null);
		}
    }	

	public void StartSuccessAction()
	{
		if(bSuccessAction)
		{
			// bSuccessAction decides which of StartSuccessAction and StartFailAction starts the
			// move; the other one only restarts the idle loop.
			bActionStart = true;
		}
		StopCoroutine ( "TimeCheck" );
		StartCoroutine( "TimeCheck" );
	}	
	
	public void StartFailAction()
	{
		if(!bSuccessAction)
		{
			bActionStart = true;
		}
		StopCoroutine ( "TimeCheck" );
		StartCoroutine( "TimeCheck" );
	}
	
	void ActionStart()
	{
		Debug.Log( "CbActionItem_ActorMove ActionStart" );
		bActionStart = true;
		StopCoroutine ( "TimeCheck" );
		StartCoroutine( "TimeCheck" );
	}
	
	void ActionPlay_Sound()
	{
		Debug.Log( "^^^^^^^^^^^^^^^^^^^^^^^^^^right!!" );				
		Debug.Log( "position : " + PlayerPrefs.GetInt("Position") );

		// From index 0 or 2 the actor always goes to movePosition2 (index 1). From index 1,
		// Random.Range(0, 2) returns 0 or 1, which picks movePosition1 or movePosition3.
		if( PlayerPrefs.GetInt("102_Position") == 0 )
		{
			actor.MoveTo(movePosition2.transform.position, movespeed);			
			Debug.Log ( "MoveToposition2 : " + movePosition2.transform.position );
			temp = 1;
		}
		else if( PlayerPrefs.GetInt("102_Position") == 1 )
		{
			switch (Random.Range (0, 2))
			{
			case 0:
				actor.MoveTo(movePosition1.transform.position, movespeed);
				temp = 0;
				break;
				
			case 1:
				actor.MoveTo(movePosition3.transform.position, movespeed);
				temp = 2;
				break;
			}
			Debug.Log("P2");
		}
		else if( PlayerPrefs.GetInt("102_Position") == 2 )
		{
			actor.MoveTo(movePosition2.transform.position, movespeed);
			Debug.Log ("MoveToposition2 : " + movePosition2.transform.position);
			temp = 1;
		}

		// If the stored index is not 0, 1 or 2, no move is made, and temp keeps and saves its
		// previous value.
		PlayerPrefs.SetInt("102_Position", temp);
		PlayerPrefs.Save();
		Debug.Log( "positionStart : " + PlayerPrefs.GetInt("Position") );
	}
}
