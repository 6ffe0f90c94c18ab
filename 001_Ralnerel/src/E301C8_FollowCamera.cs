/*
 * Each LateUpdate copies the target's z onto this object while keeping its own x and y, so it
 * trails the target along one axis, after that frame's movement has run. It starts itself when
 * bAutoStart is set, and ActionStart and ActionStop messages toggle it.
 */
using UnityEngine;

public class E301C8_FollowCamera : MonoBehaviour 
{
	public bool bAutoStart = true;
	public Transform followTarget;
	
	bool bActionStart;
	Vector3 movePos;
	
	void Start () 
	{
		if(bAutoStart)
		{
			ActionStart();
		}
	}

	void LateUpdate () 
	{
		if(!bActionStart)
			return;
		
		movePos = gameObject.transform.position;
		movePos.z = followTarget.position.z;
		gameObject.transform.position = movePos;
	}

	void ActionStart()
	{
		bActionStart = true;
	}

	void ActionStop()
	{
		bActionStart = false;
	}
}
