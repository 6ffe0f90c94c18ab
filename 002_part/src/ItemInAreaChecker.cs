/*
 * Broadcasts ActionStart to startActionItem the first frame the pointer hovers this collider while
 * the hose is selected, and to endActionItem whenever the pointer leaves.
 */
using UnityEngine;

[System.Serializable]
public class ItemInAreaChecker : MonoBehaviour{
	public	GameObject	startActionItem;
	public	GameObject	endActionItem;	
	private bool	bActionStart	= true;
	private HoseStateManager	instance;
	public void Awake(){
		instance	= HoseStateManager.GetInstance();
	}
	
	public void OnMouseOver(){
		if(!bActionStart)
			return;
		if(instance.GetState() == HoseStateManager.HOSE_SELECT){
			startActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			// Disarms until OnMouseExit, so hovering fires only once per entry.
			bActionStart	= false;
		}		
	}
	public void OnMouseExit(){
		bActionStart	= true;
		 endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
}
