/*
 * When the object assigned as col enters this trigger, waits delayTime seconds, then turns sound
 * on and gameOff off, skipping whichever of them is unassigned.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class OnTriggerCollision : MonoBehaviour
{

	public GameObject col;
	public GameObject gameOff, sound;
	public float delayTime;
	// Use this for initialization
	public   void  Awake()
	{
		
	}

	public  IEnumerator OnTriggerEnter(Collider other)
	{
		if ((other.gameObject == this.col))
		{
			yield return new WaitForSeconds(this.delayTime);
			if ((this.sound != null))
			{
				this.sound.SetActive(true);
			}
			if ((this.gameOff != null))
			{
				this.gameOff.SetActive(false);
			}
		}
	}

}
