/*
 * Trigger box in the jump game that tells the game controller whether the player is inside it.
 * Entering sends SetSuccessBox true and then this object as the collision box; leaving sends only
 * SetSuccessBox false. SetFollowStar tells obj_Star to SetStart and then ActionStart.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckBox_JumpSuccess_S101_C2 : MonoBehaviour
{
	public GameObject gameController;
	public GameObject obj_Star;

	//	Use this for initialization
	public virtual void Start ()
	{
		// Falls back to the object tagged "GameController" when none is set; if none is found, the
		// trigger messages are skipped.
		if (gameController == null)
			gameController = GameObject.FindWithTag ("GameController");	
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
	}
	public virtual void OnTriggerEnter (Collider other)
	{
		Debug.Log ("other object : " + other.gameObject.tag);
		if (other.gameObject.tag == "Player" && gameController != null)
		{
			gameController.SendMessage ("SetSuccessBox", true, SendMessageOptions.DontRequireReceiver);
			gameController.SendMessage ("SetCollisionBox", gameObject, SendMessageOptions.DontRequireReceiver);	
		}
	}
	public virtual void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player" && gameController != null)
		{
			gameController.SendMessage ("SetSuccessBox", false, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void SetFollowStar ()
	{
		if (obj_Star != null)
		{
			obj_Star.SendMessage ("SetStart", SendMessageOptions.DontRequireReceiver);
		
			obj_Star.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
}
