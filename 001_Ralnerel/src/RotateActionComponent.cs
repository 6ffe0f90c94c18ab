/*
 * Rotates targetObj with iTween at moveSpeed. It either swings back and forth between the
 * rotations maxAxis and minAxis or, with isSpin, rotates by spinAxis again after each finish. The
 * first step runs after startDelay, and rotateDirection picks which end comes first. StopAction
 * cancels pending starts and stops the tween.
 */
using UnityEngine;

public class RotateActionComponent : MonoBehaviour {
	public bool isAutoStart = true;
	public bool isSpin = false;
	public bool isLocal = false;
	public int rotateDirection = 1;
	public GameObject targetObj;
	
	public Vector3 minAxis = new Vector3(0,0,0);
	public Vector3 maxAxis = new Vector3(0,0,0);
	public Vector3 spinAxis = new Vector3(0,0,1);
	public float moveSpeed = 20.0f;
	public float startDelay = 0.0f;
	public string leftEaseType = "easeInOutQuad";
	public string rightEaseType = "easeInOutQuad";

	void Start () {
		if(isAutoStart){
			RotateAction();
		}
	}

	public void RotateAction(){
		if(targetObj == null){
			return;
		}
		targetObj.transform.Rotate(Vector3.zero);
		// Zero or positive heads toward maxAxis first, and negative heads toward minAxis.
		if(rotateDirection >= 0){
			Invoke("RightDirection",startDelay);
		}else{
			Invoke("LeftDirection",startDelay);
		}
	}

	public void StopAction(){
		CancelInvoke();
		iTween.Stop(targetObj);
		targetObj.transform.Rotate(Vector3.zero);
	}

	protected void RightDirection() {
		// Spin repeats RotateBy with the same spinAxis; only the ease type differs between the two
		// methods.
		if(isSpin){
			iTween.RotateBy(targetObj,iTween.Hash(
				"amount", spinAxis,
				"speed", moveSpeed,
				"easetype",rightEaseType,
				"islocal",isLocal,
				"oncomplete","RightDirection",
				"oncompletetarget",gameObject
			));
		}else{
			// oncomplete is sent to this GameObject, so the swing alternates: maxAxis, then
			// minAxis, then maxAxis.
			iTween.RotateTo(targetObj,iTween.Hash(
				"rotation",maxAxis,
				"speed", moveSpeed,
				"easetype",rightEaseType,
				"islocal",isLocal,
				"oncomplete","LeftDirection",
				"oncompletetarget",gameObject
			));
		}
	}
	
	protected void LeftDirection() {
		if(isSpin){
			iTween.RotateBy(targetObj,iTween.Hash(
				"amount", spinAxis,
				"speed", moveSpeed,
				"easetype",leftEaseType,
				"islocal",isLocal,
				"oncomplete","LeftDirection",
				"oncompletetarget",gameObject
			));
		}else{
			iTween.RotateTo(targetObj,iTween.Hash(
				"rotation",minAxis,
				"speed", moveSpeed,
				"easetype",leftEaseType,
				"islocal",isLocal,
				"oncomplete","RightDirection",
				"oncompletetarget",gameObject
			));
		}
	}
}
