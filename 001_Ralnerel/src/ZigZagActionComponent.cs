/*
 * Moves targetObj back and forth around a center with iTween.MoveAdd, in world or local space
 * according to isLocal. One cycle goes out by rightDistance, back, out by the negation of
 * leftDistance, and back, with each step starting the next by callback. MoveAction records the
 * center and starts after startDelay. StopAction cancels the delayed start, stops the tween and
 * snaps back to that center.
 */
using UnityEngine;

public class ZigZagActionComponent : MonoBehaviour {
	public GameObject targetObj;
	public bool isAutoStart = true;
	public bool isLocal = false;
	public int directionValue = 1;
	private Vector3 originPos;
	
	public Vector3 leftDistance = new Vector3(0,0,0);
	public Vector3 rightDistance = new Vector3(0,0,0);
	public float moveSpeed = 20.0f;
	public float startDelay = 0.0f;
	
	public string leftEaseType = "easeInOutQuad";
	public string rightEaseType = "easeInOutQuad";

	void Awake() {
		// Capturing the center here too gives StopAction a position to return to even before
		// MoveAction runs.
		if(targetObj == null){
			return;
		}
		if(isLocal){
			originPos = targetObj.transform.localPosition;
		}else{
			originPos = targetObj.transform.position;
		}
	}
	
	void Start () {
		if(isAutoStart){
			MoveAction();
		}
	}
	
	public void MoveAction(){
		if(targetObj == null){
			return;
		}
		if(isLocal){
			originPos = targetObj.transform.localPosition;
		}else{
			originPos = targetObj.transform.position;
		}
		// Zero or positive starts with the right leg, and negative starts with the left.
		if(directionValue >= 0){
			Invoke("RightMove",startDelay);
		}else{
			Invoke("LeftMove",startDelay);
		}
	}
	
	public void StopAction(){
		CancelInvoke("RightMove");
		CancelInvoke("LeftMove");
		if(targetObj != null){
			iTween.Stop(targetObj);
			if(isLocal){
				targetObj.transform.localPosition = originPos;
			}else{
				targetObj.transform.position = originPos;
			}
		}
	}



	protected void RightMove() {
		iTween.MoveAdd(targetObj,iTween.Hash(
			"amount",rightDistance,
			"speed", moveSpeed,
			"easetype",iTween.EaseType.easeOutQuad,
			"islocal",isLocal,
			"oncomplete","RightCenterMove",
			"oncompletetarget",gameObject
		));
	}
	
	protected void RightCenterMove() {
		iTween.MoveAdd(targetObj,iTween.Hash(
			"amount",-rightDistance,
			"speed", moveSpeed,
			"easetype",iTween.EaseType.easeInQuad,
			"islocal",isLocal,
			"oncomplete","LeftMove",
			"oncompletetarget",gameObject
		));
	}
	
	protected void LeftMove() {
		// leftDistance is subtracted, so positive values move opposite to rightDistance, e.g. both
		// (10,0,0) from x 0 give 10, 0, -10, 0.
		iTween.MoveAdd(targetObj,iTween.Hash(
			"amount",-leftDistance,
			"speed", moveSpeed,
			"easetype",iTween.EaseType.easeOutQuad,
			"islocal",isLocal,
			"oncomplete","LeftCenterMove",
			"oncompletetarget",gameObject
		));
	}
	
	protected void LeftCenterMove() {
		iTween.MoveAdd(targetObj,iTween.Hash(
			"amount",leftDistance,
			"speed", moveSpeed,
			"easetype",iTween.EaseType.easeInQuad,
			"islocal",isLocal,
			"oncomplete","RightMove",
			"oncompletetarget",gameObject
		));
	}
}
