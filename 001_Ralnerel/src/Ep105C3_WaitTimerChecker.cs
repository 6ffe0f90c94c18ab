/*
 * Shows a guide after waitDelayTime seconds of waiting. TimerStart arms the countdown. When the
 * countdown runs out, guideEffect is activated, ActionStart is sent to waitActionItem and the
 * count restarts. TimerStop disarms the timer and hides the guide.
 */
using UnityEngine;

public class Ep105C3_WaitTimerChecker : MonoBehaviour {

	public GameObject waitActionItem;
	public GameObject guideEffect;
	public float waitDelayTime;

	private float limitTime;
	private bool bTimerStart = false;

	void Start () {
	
	}
	
	void Update () {
		if(!bTimerStart)
		{
			return;
		}

		limitTime -= Time.deltaTime;
		if(limitTime < 0)
		{
			TimerReset();
			guideEffect.SetActive(true);
			waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}

	void TimerStart()
	{
		if(!bTimerStart)
		{
			TimerReset();
		}
		bTimerStart = true;
	}

	void TimerStop()
	{
		bTimerStart = false;
		TimerReset();

		guideEffect.SetActive(false);
	}

	void TimerReset()
	{
		limitTime = waitDelayTime;
	}

}
