/*
 * Chains scrolling background pieces: the start piece begins moving, then createNextBg spawns a
 * random prefab copy at the current piece's Tail and makes that copy the current piece.
 */
using UnityEngine;
using System;

public class LoopBackground_Edge : MonoBehaviour {
	public enum Direction{
		Left,
		Right
	}
	
	public float speed;

	public myBackground_e210w4 startBackground;
	public myBackground_e210w4[] myBackgrounds;

	int currentIndex;
	myBackground_e210w4 currentBg;

	public Transform ToPos;

	void Start(){
		currentBg = startBackground;
		startBackground.MovingStart ();
		createNextBg ();
	}
	public void createNextBg(){
		// Random.Range with int bounds excludes the maximum, so num is always a valid index. An
		// empty myBackgrounds array makes the indexing below throw.
		int num = UnityEngine.Random.Range (0, myBackgrounds.Length);

		myBackground_e210w4 bg = Instantiate (myBackgrounds [num]) as myBackground_e210w4;
		bg.transform.position = new Vector3 (currentBg.Tail.position.x, currentBg.Tail.position.y, ToPos.position.z);
		bg.gameObject.SetActive (true);
		bg.MovingStart ();

		currentBg = bg;
	}


	void movingBackground(GameObject targetBackground,int index){
	}
	
	void endAfterMoving(GameObject targetBackground){
	}
}
