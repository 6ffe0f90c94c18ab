/*
 * Plays an iTween punch rotation of Angle on punchTargets with the set time, delay and loop, and
 * can start from Start. Stop, Pause and Resume all act on that same object. StopAction leaves it
 * at whatever angle the punch had reached.
 */
using UnityEngine;

public class PunchRotModule : MonoBehaviour {
	public GameObject punchTargets;
	public Vector3 Angle;
	public float time;
	public float delay;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	
	Vector3 OriginPosition;
	
	public bool isStartAction;
	
	// Use this for initialization
	void Start () {
		if(isStartAction){
			ActionStart();
		}
	}
	
	void ActionStart(){
		if(punchTargets.transform.childCount>0){
			foreach(Transform cObj in punchTargets.transform){
				iTween.Stop(cObj.gameObject);
			}
		}	
		iTween.PunchRotation(punchTargets , iTween.Hash("amount" , Angle , "time" , time , "delay" , delay , "loopType" , loopType));
	}
	
	
	
	void StopAction(){
		iTween.Stop(punchTargets);
	}
	
	void PauseAction(){
		iTween.Pause(punchTargets);
	}
	
	void ResumeAction(){
		iTween.Resume(punchTargets);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
