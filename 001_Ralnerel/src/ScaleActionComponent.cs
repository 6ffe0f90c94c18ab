/*
 * Pulses targetObj's scale between originScale multiplied per axis by maxScale and by minScale,
 * alternating through iTween callbacks.
 */
using UnityEngine;

public class ScaleActionComponent : MonoBehaviour {
	public GameObject targetObj;
	public bool isAutoStart = true;
	public int scaleDirection = 1;

	protected Vector3 originScale = Vector3.one;
	public Vector3 maxScale = new Vector3(1.1f,1.1f,1.1f);
	public Vector3 minScale = new Vector3(0.9f,0.9f,0.9f);
	public float moveSpeed = 20.0f;
	
	public string maxEaseType = "easeInOutQuad";
	public string minEaseType = "easeInOutQuad";
	
	void Start () {
		if(isAutoStart){
			ScaleAction();
		}
	}

	void OnEnable(){
		// OnEnable runs before Start, so the base is set before the first tween. OnDisable
		// restores it.
		originScale = targetObj.transform.localScale;
	}

	void OnDisable(){
		targetObj.transform.localScale = originScale;
	}
	
	public void ScaleAction(){
		if(targetObj == null){
			return;
		}
		
		if(scaleDirection >= 0){
			MaxDirection();
		}else{
			MinDirection();
		}
		
	}

	public void StopAction(){
		// Stopping leaves the scale where the tween stopped; it returns to originScale only on
		// disable.
		iTween.Stop(targetObj);
	}

	protected void MaxDirection() {
		// E.g. origin (2,2,1) with maxScale (1.1,1.1,1.1) targets (2.2,2.2,1.1).
		iTween.ScaleTo(targetObj,iTween.Hash(
			"scale",new Vector3(originScale.x * maxScale.x,originScale.y * maxScale.y,originScale.z * maxScale.z),
			"speed", moveSpeed,
			"easetype",maxEaseType,
			"oncomplete","MinDirection",
			"oncompletetarget",gameObject
		));
	}
	
	protected void MinDirection() {
		iTween.ScaleTo(targetObj,iTween.Hash(
			"scale",new Vector3(originScale.x * minScale.x,originScale.y * minScale.y,originScale.z * minScale.z),
			"speed", moveSpeed,
			"easetype",minEaseType,
			"oncomplete","MaxDirection",
			"oncompletetarget",gameObject
		));
	}
}
