/*
 * Sends targetObj to destiObj's world position with iTween, then puts it back and hides this
 * object. If secondTargetObj is set, it gets a random rotate and zigzag while moving.
 */
using UnityEngine;

public class MoveActionComponent : MonoBehaviour {
	public GameObject targetObj;
	public GameObject secondTargetObj;
	public GameObject destiObj;

	private Vector3 orginPos = Vector3.zero;
	public float moveSpeed = 1.0f;
	public string moveEasetype = "easeInQuad";

	public void MoveAction(float delayTime = 0.0f){
		if(targetObj != null && destiObj != null){
			orginPos = targetObj.transform.localPosition;
			// Resets any running move first. EndAction also deactivates this object, so it is
			// reactivated right after.
			EndAction();
			this.gameObject.SetActive(true);
			iTween.MoveTo(targetObj,iTween.Hash(
				"position",destiObj.transform.position,
				"speed",moveSpeed,
				"delay",delayTime,
				"easetype",moveEasetype,
				"oncomplete","EndAction",
				"oncompletetarget",this.gameObject
			));
			if(secondTargetObj != null){
				secondTargetObj.SetActive(true);
				// Each effect has an independent 1 in 2 chance, since Random.Range with int bounds
				// excludes 2.
				int rand = Random.Range(0,2);
				if(rand == 0){
					secondTargetObj.GetComponent<RotateActionComponent>().RotateAction();
				}
				rand = Random.Range(0,2);
				if(rand == 0){
					secondTargetObj.GetComponent<ZigZagActionComponent>().MoveAction();
				}
			}
		}
	}
	
	void EndAction(){
		if(targetObj != null){
			iTween.Stop(targetObj);
			// orginPos is a local position, while the tween goal is a world position.
			targetObj.transform.localPosition = orginPos;
			if(secondTargetObj != null){
				// secondTargetObj is expected to carry both components.
				secondTargetObj.GetComponent<RotateActionComponent>().StopAction();
				secondTargetObj.GetComponent<ZigZagActionComponent>().StopAction();
			}
		}
		gameObject.SetActive(false);
	}

	public void StopAction(){
		EndAction();
	}
}
