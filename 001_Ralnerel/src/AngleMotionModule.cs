/*
 * Drives an iTween rotation on Target. Start records the target's angle and can begin at once.
 * ActionStart first stops tweens on the target's direct children, then either adds Angle with the
 * chosen ease and loop or runs a two-stage ping-pong schedule. StopAction halts the tween and, if
 * returnOriginAngle is set, eases back to the recorded angle.
 */
using UnityEngine;
using System.Collections;

public class AngleMotionModule : MonoBehaviour {
	public GameObject Target;
	public Vector3 Angle;
	public float time;
	public float delay;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	public bool harfDvi;
	public bool returnOriginAngle = true;
	
	public bool isStartAction;
	
	Vector3 originAngle;
	
	
	// Use this for initialization
	void Start () {
		originAngle = Target.transform.eulerAngles;
		if(isStartAction){
			ActionStart();
		}
	}
	
	void ActionStart(){
		if(Target.transform.childCount>0){
			foreach(Transform cObj in Target.transform){
				iTween.Stop(cObj.gameObject);
			}
		}		
		
		if(harfDvi){
			StartCoroutine(Schedule_harfDvi());
		}else{
			iTween.RotateAdd(Target , iTween.Hash("amount" , Angle , "time" , time , "easeType" , easeType , "loopType" , loopType));
		}
	}
	
	IEnumerator Schedule_harfDvi(){
		// Example: Angle (0,0,15) gives (0,0,-30), so after the first swing to +15 the target
		// ping-pongs between +15 and -15.
		Vector3 pingPongAngle = new Vector3(Angle.x*2*-1 , Angle.y*2*-1 , Angle.z*2*-1);
		iTween.RotateAdd(Target , iTween.Hash("amount" , Angle , "time" , time , "easeType" , easeType));
		yield return new WaitForSeconds(time);
		iTween.RotateAdd(Target , iTween.Hash("amount" , pingPongAngle , "time" , time , "easeType" , easeType , "loopType" , iTween.LoopType.pingPong));
	}
	
	void StopAction(){
		iTween.Stop(Target);
		if(returnOriginAngle){
			iTween.RotateTo(Target , iTween.Hash("rotation" , originAngle , "time" , time , "easeType" , easeType));
		}
		
	}
	
	void PauseAction(){
		iTween.Pause(Target);
	}
	
	void ResumeAction(){
		iTween.Resume(Target);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
