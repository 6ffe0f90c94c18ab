/*
 * When a Player-tagged collider enters this trigger, moves obj_Background along X to this object's
 * X plus val_AddPosition (default 8). The background's Y and Z stay unchanged.
 */
using UnityEngine;

[System.Serializable]
public class SpawnScrollMap_105 : MonoBehaviour
{
	public GameObject obj_Background;
	public float val_AddPosition;
	
	private Transform myTransform;
	
	public SpawnScrollMap_105 ()
	{
		val_AddPosition = 8f;
	}
	
	public virtual void Awake ()
	{
		// Caches this object's transform for the position read on each trigger.
		myTransform = gameObject.transform;
	}
	
	public virtual void OnTriggerEnter ( Collider other  )
	{
		if(other.gameObject.tag == "Player")
		{
			float nextPosition_x = myTransform.position.x + val_AddPosition;
			Vector3 pos = obj_Background.transform.position;
			pos.x = nextPosition_x;
			obj_Background.transform.position = pos;
		}
	}
}
