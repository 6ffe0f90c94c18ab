/*
 * One nest of the nest game (GameController_215C2). twinkle glows while a letter is held over the
 * nest (TwinkleStart, TwinkleStop); SuccessAction shows successObject when the right letter lands.
 */
using UnityEngine;

public class nest_215C2 : MonoBehaviour {
	public	GameObject	twinkle;
	public	GameObject	successObject;

	public void TwinkleStart(){
		if(twinkle != null)	twinkle.SetActive(true);
	}

	public void TwinkleStop(){
		if(twinkle != null)	twinkle.SetActive(false);
	}

	public void SuccessAction(){
		TwinkleStop();
		if(successObject != null)	successObject.SetActive(true);
	}
}
