/*
 * Routes trigger contacts. The first CollisionBox entered since the last exit asks the background
 * manager to attach a background 26.8 units further along z. A TargetPoint stops the background
 * and starts item creation. A Player-tagged object is passed to the controller for the success or
 * fail check.
 */
using UnityEngine;

public class E301C8_TriggerChecker : MonoBehaviour 
{
	public GameObject backgroundMag;
	public GameObject controller;
	public GameObject gameItemCreator;

	GameObject triggerObj;

	bool bTriggerEnter;

	Vector3 pos;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider col)
	{
		// The flag latches until OnTriggerExit sees a CollisionBox, so overlapping boxes request
		// only one background.
		if(!bTriggerEnter && col.CompareTag("CollisionBox"))
		{
			bTriggerEnter = true;
			pos = col.transform.position;
			pos.z += 26.8f;
			backgroundMag.SendMessage("AttachBackground", pos, SendMessageOptions.DontRequireReceiver);
		}

		if(col.CompareTag("TargetPoint"))
		{
			// Turning the point solid stops it from raising further trigger events, so creation is
			// started once per point.
			col.isTrigger = false;
			backgroundMag.SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
			gameItemCreator.SendMessage("CreateStart", SendMessageOptions.DontRequireReceiver);
		}
		else if(col.CompareTag("Player"))
		{
			controller.SendMessage("CheckTriggerItem", col.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.CompareTag("CollisionBox"))
		{
			bTriggerEnter = false;
		}
	}

	void OnTriggerStay(Collider col)
	{

	}
}
