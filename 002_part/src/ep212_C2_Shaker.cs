/*
 * Rocks every shakeObject about one axis by rotation degrees to each side. ActionStart must run as
 * a coroutine; it waits delayTime and then restarts TimeCheck. TimeCheck waits delayTime again,
 * then calls UpdateMotion every speed seconds plus a frame. Unless bLoop is set, shaking ends
 * after shakeCount swings and the objects are rotated back; ActionStop instead restores the angles
 * captured in Start.
 */
using UnityEngine;
using System.Collections;

public class ep212_C2_Shaker : MonoBehaviour {	
	public GameObject[]  shakeObject;
	public float	speed = 0.5f;
	public float	rotation;
	public float	delayTime = 1;
	public int		shakeCount = 10;
	public bool		bLoop;
	public string	shakeRotationAxis = "z";
	bool			bStartAction = true;
	bool			bEndAction =false;
	bool			bShaking;
	int				count;	
	Vector3[]			originRotate;
	
	// Use this for initialization
	void Start () {
		// Doubled so that each configured shake is a swing there and back; the default 10 becomes
		// 20 steps.
		shakeCount *= 2;
		originRotate = new Vector3[shakeObject.Length];
		for(int i = 0 ; i < shakeObject.Length ; i++){
			originRotate[i] = shakeObject[i].transform.eulerAngles;
		}
	}
	
	void UpdateMotion(){
		for (int i = 0 ; i < shakeObject.Length ; i++){
			// An axis string other than x, y or z rotates nothing, but count still advances.
			switch(shakeRotationAxis){
			case "x":
				// With rotation 10: step 0 turns -10, odd steps turn +20 (to +10) and even steps
				// turn -20 (to -10). At count 20 the turn goes to -10 and the extra +10 below ends
				// at 0.
				if(count == 0){
					shakeObject[i].transform.Rotate(-rotation, 0, 0);
				}else if(count % 2 == 0){
					shakeObject[i].transform.Rotate(-rotation * 2, 0, 0);
				}else{
					shakeObject[i].transform.Rotate(rotation * 2, 0, 0);
				}
				
				if(!bLoop && shakeCount <= count) shakeObject[i].transform.Rotate(rotation, 0, 0);
				break;
				
			case "y":
				if(count == 0 ){
					shakeObject[i].transform.Rotate(0, -rotation, 0);
				}else if(count % 2 == 0){
					shakeObject[i].transform.Rotate(0, -rotation * 2, 0);
				}else{
					shakeObject[i].transform.Rotate(0, rotation * 2, 0);
				}
				
				if(!bLoop && shakeCount <= count) shakeObject[i].transform.Rotate(0, rotation, 0);
				break;
				
			case "z":
				if(count == 0 ){
					shakeObject[i].transform.Rotate(0, 0, -rotation);
				}else if(count % 2 == 0){
					shakeObject[i].transform.Rotate(0, 0, -rotation * 2);
				}else{
					shakeObject[i].transform.Rotate(0, 0, rotation * 2);
				}
				
				if(!bLoop && shakeCount <= count) shakeObject[i].transform.Rotate(0, 0, rotation);
				break;
			}
		}
		
		if(!bLoop && shakeCount <= count){
			// Set to -1 so that the increment below leaves count at 0; bEndAction makes TimeCheck
			// leave its loop.
			count = -1;
			bEndAction = true;
			bShaking = false;
		}
		count++;		
	}
	
	public IEnumerator ActionStart () {		
		// Ignores calls while a shake is already pending or running.
		if(bShaking) yield break;
		bShaking = true;
		yield return new WaitForSeconds(delayTime);
		// An ActionStop during the delay cancels the start.
		if(!bShaking) yield break;
		bStartAction = true;
		
		bEndAction = false;
		count = 0;
		// Stopping by name affects only coroutines started by name, which matches the
		// StartCoroutine call below.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public void ActionStop(){
		bShaking = false;
		bStartAction = false;
		bEndAction = true;
		StopCoroutine("TimeCheck");
		for(int i = 0 ; i < shakeObject.Length ; i ++){
			// Restores the world angles recorded in Start, whatever step the swing was at.
			shakeObject[i].transform.eulerAngles = originRotate[i];
		}
	}
	
	IEnumerator TimeCheck(){
		while(true){
			if(bStartAction){
				yield return new WaitForSeconds(delayTime);
				bStartAction = false;
			}else{
				yield return new WaitForSeconds(speed);
				UpdateMotion();
			}
			
			if(bEndAction){
				break;
			}
			yield return null;
		}
	}
}
