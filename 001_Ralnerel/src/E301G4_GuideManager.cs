/*
 * Shows a guide label by moving it from startPos to centerPos, holding it for guidePlayTime
 * seconds, and moving it on to endPos. GameStart shows "Start", and GameEnd shows "Clear" or
 * "GameOver". After the start message finishes moving out, ActionStart is sent to the controller
 * to open play, but no message is sent after an end message.
 */
using UnityEngine;

public class E301G4_GuideManager : MonoBehaviour {

	public GameObject guideObj;
	public Vector3 startPos;
	public Vector3 centerPos;
	public Vector3 endPos;
	public float guidePlayTime = 1.0f;
	public UILabel textfield;
	public GameObject controller;

	bool isGameEnd;	

	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	void GameStart()
	{
		textfield.text = "Start";
		MoveCenter();
	}

	void GameEnd(bool isSuccess)
	{
		if(isSuccess){
			textfield.text = "Clear";
		}else{
			textfield.text = "GameOver";
		}

		isGameEnd = true;
		MoveCenter();
	}

	void MoveCenter()
	{
		guideObj.transform.position = startPos;
		iTween.MoveTo(guideObj,iTween.Hash("position",centerPos,"oncomplete","MoveEnd","oncompletetarget",gameObject));
	}

	void MoveEnd()
	{
		// Holds the label at the centre before it moves out.
		Invoke("Disappear",guidePlayTime);
	}

	void Disappear()
	{
		iTween.MoveTo(guideObj,iTween.Hash("position",endPos,"oncomplete","MoveComplete","oncompletetarget",gameObject));
	}

	void MoveComplete()
	{
		if(isGameEnd == false){
			controller.SendMessage("ActionStart",SendMessageOptions.RequireReceiver);
		}
	}
}
