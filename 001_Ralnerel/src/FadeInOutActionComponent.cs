/*
 * Pulses targetObj's alpha between fadeInAlpha and fadeOutAlpha indefinitely, alternating two
 * Invoke-scheduled steps, optionally starting from Start.
 */
using UnityEngine;

public class FadeInOutActionComponent : MonoBehaviour {
	public GameObject targetObj;
	public bool isAutoStart = true;
	public bool isFirstFadeIn = false;
	public float fadeInDeleyTime = 0.0f;
	public float fadeInTime = 1.0f;
	public float fadeOutDeleyTime = 0.0f;
	public float fadeOutTime = 1.0f;
	public float fadeInAlpha = 0.7f;
	public float fadeOutAlpha = 0.1f;

	void Start () {
		if(isAutoStart){
			FadeAction();
		}
	}

	public void FadeAction(){
		if(isFirstFadeIn){
			Invoke("FadeInAction",fadeInDeleyTime);
		}else{
			Invoke("FadeOutAction",fadeOutDeleyTime);
		}

	}

	void FadeInAction(){
		TweenAlpha.Begin(targetObj,fadeInTime,fadeInAlpha);
		// The next fade starts after this tween's length plus the out delay, e.g. 1.0 + 0.0 gives
		// 1 s after this one begins.
		Invoke("FadeOutAction",fadeInTime + fadeOutDeleyTime);
	}

	void FadeOutAction(){
		TweenAlpha.Begin(targetObj,fadeOutTime,fadeOutAlpha);
		Invoke("FadeInAction",fadeOutTime + fadeInDeleyTime);
	}
}
