/*
 * Once ActionStart is called it waits delayTime seconds, then moves the object back and forth by
 * height along the named axis, forever and at constant speed.
 */
using UnityEngine;
using System.Collections;

public class SwingObject_e111w2_Game1 : MonoBehaviour 
{
	public  float 			delayTime;
	public 	float 			height;
	public	float 			moveTime;
	public	string 			rotationAxis = "y"; 

	IEnumerator ActionStart()
	{
		yield return new WaitForSeconds(delayTime);

		iTween.MoveBy (gameObject, iTween.Hash (rotationAxis, height, "time", moveTime, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}

}
