/*
 * Counts gamePlayTime down on a label in m:ss form after TimerStart, while one tween turns the
 * clock hand. In the final tenth of the time the label turns red and a looping punch rotation
 * shakes the hand's parent. When the time drops below zero, the timer stops and sends
 * SetEndMode(false) to the controller.
 */
using UnityEngine;

public class E301G2_TimerManager : MonoBehaviour {

	public GameObject handsOfClock;
	public float gamePlayTime;	
	public UILabel textfield;
	public string axis;
	public Vector3 rotationAmount;
	public AudioSource shakeSound;
	public float shakeMotionPlayTime = 1;
	public GameObject controller;

	bool bTimerStart;
	float limitTime;

	void Start()
	{		
		// The limit is the final tenth of the starting time, so 60 s gives a limit of 6 s.
		limitTime = gamePlayTime * 0.1f;
		SetTimerText();
	}

	void Update()
	{
		if(bTimerStart == false){
			return;
		}

		SetTimerText();
		gamePlayTime -= Time.deltaTime;

		if(gamePlayTime <= limitTime){
			SetLimitMode();
		}

		if(gamePlayTime < 0){		
			bTimerStart = false;
			controller.SendMessage("SetEndMode",false,SendMessageOptions.RequireReceiver);
		}		
	}	

	void SetTimerText()
	{
		int second = GetSecond();		
		// Pads the seconds to two digits, so 65.4 s displays as "1:05".
		if(second < 10){
			textfield.text = GetMinute() + ":0" + second;
		}else{
			textfield.text = GetMinute() + ":" + second;
		}
	}

	int GetMinute()
	{
		return (int)(gamePlayTime / 60.0f);
	}

	int GetSecond()
	{
		return  (int)(gamePlayTime % 60.0f);
	}

	void SetLimitMode()
	{
		// A red label means limit mode has already started, so the sound and shake start only
		// once.
		if(textfield.color == Color.red){
			return;
		}

		shakeSound.Play();
		textfield.color = Color.red;
		iTween.PunchRotation(handsOfClock.transform.parent.gameObject,iTween.Hash("x",rotationAmount.x,"y",rotationAmount.y,"z",rotationAmount.z, "time",shakeMotionPlayTime, 
		                                                                          "easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop)); 		

		//shake
	}

	void RotateStartHandOfClock()
	{
		// iTween RotateBy measures in full turns, so -1 turns the hand one full turn in the
		// negative direction over the remaining time.
		iTween.RotateBy(handsOfClock,iTween.Hash(axis, -1,"time", gamePlayTime,		                                        
				"easetype", iTween.EaseType.linear));
	}

	void TimerStart()
	{
		bTimerStart = true;
		RotateStartHandOfClock();
	}

	void TimerStop()
	{
		bTimerStart = false;
		// Stops the hand's rotation tween.
		iTween.Stop(handsOfClock);
	}
}
