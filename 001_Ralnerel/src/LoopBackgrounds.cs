/*
 * Scrolls a row of background objects every physics step and recycles them into an endless loop.
 * When the piece after the leading one reaches the first piece's starting spot, the leading piece
 * jumps to the last piece's starting spot. Start records both spots, reversing the array first for
 * rightward scrolling, and only then turns movement on.
 */
using UnityEngine;
using System;

public class LoopBackgrounds : MonoBehaviour {

	public GameObject[] targetBackground;

	public float speed;
	public string direction;

	private int backgroundNum;		//background 배경 갯수
	
	private Vector3 startObjPosition;
	private Vector3 endObjPostion;
	/// <summary>
	/// Index of the watched piece. The piece before it, wrapping around to the last index, is the
	/// one sent to the end.
	/// </summary>
	private int secondBackgroundIndex;
	private bool isSwitchOn;
	



	// Use this for initialization
	void Start () {
		isSwitchOn = false;
		backgroundNum = targetBackground.Length;
		Debug.Log("background Num" + backgroundNum);
		secondBackgroundIndex = 1;
		
		// Lowercased so inspector values like Right still match. Values other than left, right and
		// up move nothing.
		direction = direction.ToLower();
		if(direction == "right"){
			reversGameObject(targetBackground,0,backgroundNum-1);
		}
		
		startObjPosition = targetBackground[0].transform.localPosition;
		endObjPostion = targetBackground[backgroundNum-1].transform.localPosition;
		
		isSwitchOn = true;
	}
	
	void FixedUpdate () {
		if(isSwitchOn == false) return;
		
		switch(direction){
			case "left":
			leftMove();
			break;
			
			case "right":
			rightMove();
			break;
			
			case "up":
			upMove();
			break;
			
			case "down":
			break;
		}
	}
	
	GameObject[] reversGameObject(GameObject[] gameobjects,int startIndex,int lastIndex){
		while(startIndex<lastIndex){
			GameObject temp = gameobjects[startIndex];
			gameobjects[startIndex++] = gameobjects[lastIndex];
			gameobjects[lastIndex--] = temp;
		}
		
		return gameobjects;
	}
	
	void leftMove(){
		// Example with 3 pieces at x 0, 10 and 20: once piece 1 slides to x 0, piece 0 (now at
		// -10) moves to x 20 and piece 2 becomes the watched piece. When piece 0 is later watched,
		// its predecessor wraps to index 2.
		if(startObjPosition.x>=targetBackground[secondBackgroundIndex].transform.localPosition.x){
			int succesBgIdx = 0;
			if(secondBackgroundIndex==0){
				succesBgIdx = backgroundNum-1;
			}else{
				succesBgIdx = secondBackgroundIndex-1;
			}
			targetBackground[succesBgIdx].transform.localPosition=endObjPostion;
			secondBackgroundIndex++;
			if(secondBackgroundIndex == backgroundNum) secondBackgroundIndex = 0;
		}
		
		// Inside FixedUpdate, Time.deltaTime equals the fixed step, so each piece travels speed
		// units per second.
		for(int idx=0;idx<backgroundNum;idx++){
				targetBackground[idx].transform.Translate(Vector3.left*speed*Time.deltaTime);
			}
	}
	
	void rightMove(){
		if(startObjPosition.x<=targetBackground[secondBackgroundIndex].transform.localPosition.x){
			int succesBgIdx = 0;
			if(secondBackgroundIndex==0){
				succesBgIdx = backgroundNum-1;
			}else{
				succesBgIdx = secondBackgroundIndex-1;
			}
			targetBackground[succesBgIdx].transform.localPosition=endObjPostion;
			secondBackgroundIndex++;
			if(secondBackgroundIndex == backgroundNum) secondBackgroundIndex = 0;
		}
		
		for(int idx=0;idx<backgroundNum;idx++){
				targetBackground[idx].transform.Translate(Vector3.right*speed*Time.deltaTime);
		}
	}
	
	void upMove(){
		if(speed == 0) return;
		
		if(startObjPosition.z>=targetBackground[secondBackgroundIndex].transform.localPosition.z){
			int succesBgIdx = 0;
			if(secondBackgroundIndex==0){
				succesBgIdx = backgroundNum-1;
			}else{
				succesBgIdx = secondBackgroundIndex-1;
			}
			targetBackground[succesBgIdx].transform.localPosition=endObjPostion;
			secondBackgroundIndex++;
			if(secondBackgroundIndex == backgroundNum) secondBackgroundIndex = 0;
		}
		
		for(int idx=0;idx<backgroundNum;idx++){
				targetBackground[idx].transform.Translate(Vector3.back*speed*Time.deltaTime);
		}
	}
	
	void downMove(){
		
	}
	
	void chageSpeed(float _speed){
		speed = _speed;
	}
	
}
