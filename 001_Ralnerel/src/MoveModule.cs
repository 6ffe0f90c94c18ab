/*
 * Moves MoveTarget with iTween toward targetPos's position, using the set time, ease and loop, and
 * can start from Start. StopAction halts the tween and eases back to the world position recorded
 * in Start. Pause and Resume act on the same tween.
 */
using UnityEngine;

public class MoveModule : MonoBehaviour {
	public GameObject MoveTarget;
	public Transform targetPos;
	public float time;
	public float delay;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	
	Vector3 OriginPosition;
	
	public bool isStartAction;
	
	// Use this for initialization
	void Start () {
		OriginPosition = MoveTarget.transform.position;
		if(isStartAction){
			ActionStart();
		}
	}
	
	void ActionStart(){
		// Only the tweens of direct children are stopped here, not the target's own.
		if(MoveTarget.transform.childCount>0){
			foreach(Transform cObj in MoveTarget.transform){
				iTween.Stop(cObj.gameObject);
			}
		}		
		iTween.MoveTo(MoveTarget, iTween.Hash("position" , targetPos , "time" , time , "easeType" , easeType , "loopType", loopType));
	}
	
	
	
	void StopAction(){
		iTween.Stop(MoveTarget);
		iTween.MoveTo(MoveTarget, iTween.Hash("position" , OriginPosition , "time" , time , "easeType" , easeType));
	}
	
	void PauseAction(){
		iTween.Pause(MoveTarget);
	}
	
	void ResumeAction(){
		iTween.Resume(MoveTarget);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
