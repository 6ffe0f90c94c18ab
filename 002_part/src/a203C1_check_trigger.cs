/*
 * When a collider enters this trigger, its position in pathPoint is sent to move_controller as
 * PassPathPoint. Objects that are not in the list are ignored.
 */
using UnityEngine;

[System.Serializable]
public class a203C1_check_trigger : MonoBehaviour {
	
	public GameObject[] pathPoint;
	public GameObject move_controller;

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		int p = CheckTriggerCollider(other);
		
		if( p < 0 ) return;
		
		move_controller.SendMessage("PassPathPoint",p,SendMessageOptions.DontRequireReceiver);
		
	}
	
	public virtual int CheckTriggerCollider(Collider other)
	{
		int p = -1;
		
		// If an object appears more than once in the list, the last matching index wins; -1 means
		// no match.
		for( int i = 0; i < pathPoint.Length; i++ ) if( other.gameObject == pathPoint[i] ) p = i;
		
		return p;
	}
}
