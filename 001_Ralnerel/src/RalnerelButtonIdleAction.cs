/*
 * Loops a scale or jelly tween on btnObj, which may be a different object from this one, after a
 * random start delay of up to 0.5 s. The iTween callbacks go to btnObj, so they reach these
 * methods only when this component sits on btnObj, as ButtonComponent arranges. isAction keeps a
 * second start from layering a new loop on a running one. StopAction clears isAction and restores
 * defaultScale.
 */
using UnityEngine;

public class RalnerelButtonIdleAction : MonoBehaviour {
	[SerializeField]
	private ButtonActionType btnActionType;
	[SerializeField]
	private GameObject btnObj;

	private bool isAction = false;
	private Vector3 defaultScale = Vector3.one;


	public enum ButtonActionType{
		None = 0,
		Scale,
		Jelly
	}

	/// <summary>
	/// When the component is added at runtime, btnObj is still unset, so this returns and the
	/// explicit StartScaleAction call starts the loop.
	/// </summary>
	void OnEnable() {
		StartScaleAction();
	}

	void OnDisable() {
		StopAction();
	}

	public void StartScaleAction(){
		if(btnObj == null){
			return;
		}

		// If the loop is already running, a restart call from a press or drag-out does nothing.
		if(isAction){
			return;
		}

		switch(btnActionType){
		case ButtonActionType.None:
			break;
		case ButtonActionType.Scale:
			Invoke("ScaleUpAction",Random.Range(0.0f,0.5f));
			break;
		case ButtonActionType.Jelly:
			Invoke("JellyUpAction",Random.Range(0.0f,0.5f));
			break;
		}

	}

	/// <summary>
	/// ButtonComponent uses this overload to set the target and mode and to capture the base scale
	/// before starting.
	/// </summary>
	public void StartScaleAction(GameObject obj,ButtonActionType actionType){
		if(obj == null){
			return;
		}
		btnObj = obj;
		btnActionType = actionType;
		defaultScale = btnObj.transform.localScale;
		StartScaleAction();
	}

	private void ScaleUpAction(){
		// Scale cycle for base 1: after a 0.3 s delay it grows to 1.1, drops by 0.3 to 0.8,
		// returns to 1, and repeats. isAction stays set throughout.
		isAction = true;

		iTween.ScaleAdd(btnObj,iTween.Hash(
			"amount", defaultScale * 0.1f,
			"time", 0.5f,
			"delay", 0.3f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","ScaleDownAction",
			"oncompletetarget",btnObj));
	}

	private void ScaleDownAction(){
		iTween.ScaleAdd(btnObj,iTween.Hash(
			"amount", - defaultScale * 0.3f,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncomplete","ScaleOriginAction",
			"oncompletetarget",btnObj));
	}

	private void ScaleOriginAction(){
		iTween.ScaleTo(btnObj,iTween.Hash(
			"scale",defaultScale,
			"time", 0.2f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","ScaleUpAction",
			"oncompletetarget",btnObj));
	}	

	/// <summary>
	/// Only JellyUpAction checks the flag, so JellyRepeatAction clears it before each new round.
	/// </summary>
	private void JellyUpAction(){
		if(isAction){
			return;
		}

		isAction = true;

		iTween.ScaleAdd(btnObj,iTween.Hash(
			"x",-defaultScale.x * 0.1f,
			"y",defaultScale.y * 0.1f,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","JellyDownOriginAction",
			"oncompletetarget",btnObj));
	}
	
	private void JellyDownOriginAction(){
		iTween.ScaleTo(btnObj,iTween.Hash(
			"scale",defaultScale,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncomplete","JellyDownAction",
			"oncompletetarget",btnObj));
	}
	
	private void JellyDownAction(){
		iTween.ScaleAdd(btnObj,iTween.Hash(
			"x", defaultScale.x * 0.1f,
			"y", -defaultScale.y * 0.1f,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete","JellyUpOriginAction",
			"oncompletetarget",btnObj));
	}

	private void JellyUpOriginAction(){
		iTween.ScaleTo(btnObj,iTween.Hash(
			"scale",defaultScale,
			"time", 0.3f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncomplete","JellyRepeatAction",
			"oncompletetarget",btnObj));
	}

	private void JellyRepeatAction(){
		isAction = false;
		JellyUpAction();
	}

	public void StopAction(){
		isAction = false;
		if(btnObj == null){
			return;
		}
		iTween.Stop(btnObj);
		btnObj.transform.localScale = defaultScale;
	}

	void Start () {
	
	}
}
