/*
 * Shows the cloud particle, plays the object's animation and deactivates the object after offDelay
 * seconds; a call while the game is paused does nothing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class CloudController_S101_C2 : MonoBehaviour
{
	public GameObject cloudAniParticle;
	public float offDelay;

	//	Use this for initialization
	public virtual void Start ()
	{
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual IEnumerator ActionStart ()
	{
		// 게임중 포즈상태일 때 현실로 돌아가지 않도록
		if (Time.timeScale == 0)
			yield break;
		
		cloudAniParticle.active = true;
		gameObject.animation.Play ();
		yield return new WaitForSeconds (offDelay);
		gameObject.active = false;
	}
}
