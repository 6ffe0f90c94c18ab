/*
 * Moves MoveTarget by a relative offset with iTween after waiting delay seconds, honoring isLocal
 * and space. ActionStart stops tweens on the target's direct children and then starts the waiting
 * coroutine. StopAction halts the tween and eases back to the position recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class myMoveModule : MonoBehaviour {
	public GameObject MoveTarget;
	public Vector3 targetPos;
	public float time;
	public float delay;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	public Space space;
	public bool isLocal;
	
	Vector3 OriginPosition;
	
	public bool isStartAction;
	
	// Use this for initialization
	void Start () {
		OriginPosition = isLocal ? MoveTarget.transform.localPosition : MoveTarget.transform.position;
                
		if(isStartAction){
			ActionStart();
		}
	}
	
	void ActionStart(){
		if(MoveTarget.transform.childCount>0){
			foreach(Transform cObj in MoveTarget.transform){
				iTween.Stop(cObj.gameObject);
			}
		}		
		StartCoroutine(MoveAction());
	}
	
	IEnumerator MoveAction(){
		// StopAction ends this coroutine, so a pending move does not begin after the wait.
		yield return new WaitForSeconds(delay);
		iTween.MoveBy(MoveTarget, iTween.Hash("amount" , targetPos , "time" , time , "easeType" , easeType , "loopType", loopType, "isLocal", isLocal, "space", space));
	}
	
	void StopAction(){
		StopAllCoroutines();
		iTween.Stop(MoveTarget);
		iTween.MoveTo(MoveTarget, iTween.Hash("position" , OriginPosition , "time" , time , "easeType" , easeType, "isLocal", isLocal));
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
