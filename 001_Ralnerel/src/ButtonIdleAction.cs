/*
 * Loops a scale or jelly tween on its own GameObject with iTween, starting on enable after a
 * random 0 to 0.5 s delay and restoring the starting scale on disable. Each step names the next
 * step as its oncomplete callback, so the chain runs until StopAction stops the tweens.
 */
using UnityEngine;

public class ButtonIdleAction : MonoBehaviour {
	public ButtonActionType btnActionType = ButtonActionType.Jelly;

	private Vector3 defaultScale = Vector3.one;

	void OnEnable() {
		StartScaleAction();
	}

	void OnDisable() {
		StopAction();
	}

	private void StartScaleAction(){
		// The scale at start time is the base every step is relative to, and the value StopAction
		// restores.
		defaultScale = transform.localScale;
		switch(btnActionType){
		case ButtonActionType.Scale:
			// The random delay makes instances enabled together begin at different times.
			Invoke("ScaleUpAction",Random.Range(0.0f,0.5f));
			break;
		case ButtonActionType.Jelly:
			Invoke("JellyUpAction",Random.Range(0.0f,0.5f));
			break;
		}
	}

	/// <summary>
	/// Scale cycle for a base scale of 1: after a 0.3 s delay it grows to 1.2, shrinks by 0.3 to
	/// 0.9, returns to 1, and repeats.
	/// </summary>
	private void ScaleUpAction(){
		iTween.ScaleAdd(gameObject,iTween.Hash(
			"amount", defaultScale * 0.2f,
			"time", 0.5f,
			"delay", 0.3f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","ScaleDownAction",
			"oncompletetarget",gameObject));
	}
	
	private void ScaleDownAction(){
		iTween.ScaleAdd(gameObject,iTween.Hash(
			"amount", - defaultScale * 0.3f,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncomplete","ScaleOriginAction",
			"oncompletetarget",gameObject));
	}
	
	private void ScaleOriginAction(){
		iTween.ScaleTo(gameObject,iTween.Hash(
			"scale",defaultScale,
			"time", 0.2f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","ScaleUpAction",
			"oncompletetarget",gameObject));
	}	
	
	/// <summary>
	/// Jelly cycle: narrows x and stretches y by 10% of base, returns to base, then widens x and
	/// flattens y by 10%, returns, and repeats.
	/// </summary>
	private void JellyUpAction(){
		iTween.ScaleAdd(gameObject,iTween.Hash(
			"x",-defaultScale.x * 0.1f,
			"y",defaultScale.y * 0.1f,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","JellyDownOriginAction",
			"oncompletetarget",gameObject));
	}
	
	private void JellyDownOriginAction(){
		iTween.ScaleTo(gameObject,iTween.Hash(
			"scale",defaultScale,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncomplete","JellyDownAction",
			"oncompletetarget",gameObject));
	}
	
	private void JellyDownAction(){
		iTween.ScaleAdd(gameObject,iTween.Hash(
			"x", defaultScale.x * 0.1f,
			"y", -defaultScale.y * 0.1f,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","JellyUpOriginAction",
			"oncompletetarget",gameObject));
	}
	
	private void JellyUpOriginAction(){
		iTween.ScaleTo(gameObject,iTween.Hash(
			"scale",defaultScale,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncomplete","JellyUpAction",
			"oncompletetarget",gameObject));
	}
	
	private void StopAction(){
		iTween.Stop(gameObject);
		transform.localScale = defaultScale;
	}

	void Start () {
	
	}

	public enum ButtonActionType{
		Scale = 0,
		Jelly
	}
}
