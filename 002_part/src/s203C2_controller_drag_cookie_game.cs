/*
 * Receives SetSuccess and SetFail from dragged items. Each success fires successActionItem[index],
 * and a fail fires failActionItem.
 */
using UnityEngine;

[System.Serializable]
public class s203C2_controller_drag_cookie_game : MonoBehaviour {
	public GameObject[] successActionItem;
	public GameObject failActionItem;
	public GameObject startActionItem;
	public GameObject[]	endActionItem;
	
	int successCount;
	
	// Use this for initialization
	public virtual void Start () 
	{
		startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public void SetSuccess( int index )
	{
		successActionItem[index].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		successCount++;
		
		// For example, with three success items, the third success fires endActionItem at that
		// call's index, so endActionItem needs an entry for every index.
		if( successCount >= successActionItem.Length )
			endActionItem[index].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		
	}
	
	public void SetFail( int index )
	{
		failActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}
}
