/*
 * Countdown bar: Start computes how much bar width to remove per second. Each running frame it
 * shrinks timeBar's x scale by that rate times the elapsed time and updates the m:ss label. When
 * the time falls below zero it stops and sends SetEndMode(false).
 */
using UnityEngine;

public class E301G4_TimeSystem : MonoBehaviour {

	public GameObject timeBar;
	public float gamePlayTime;	
	public UILabel textfield;

	public GameObject controller;

	float barWidth;
	bool bTimerStart;

	void Start () {

		barWidth = timeBar.transform.localScale.x;
		// A bar 3 units wide over 60 s shrinks by 0.05 per second and reaches zero as the time
		// runs out.
		barWidth /= gamePlayTime;

		SetTimerText();
	}

	void Update () {
		if(bTimerStart == false){
			return;
		}

		SetTimerText();
		timeBar.transform.localScale -= Vector3.right * Time.deltaTime * barWidth;
		gamePlayTime -= Time.deltaTime;

		if(gamePlayTime < 0){
			TimerStop();
			controller.SendMessage("SetEndMode",false,SendMessageOptions.RequireReceiver);						
		}		
	}

	void SetTimerText()
	{
		int second = GetSecond();		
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

	void TimerStart()
	{
		bTimerStart = true;
	}

	void TimerStop()
	{
		bTimerStart = false;
	}
}
