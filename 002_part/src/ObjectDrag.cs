/*
 * Lets the pointer drag dragTarget by the screen-space mouse delta, and marks the shared hose
 * state selected while it is held. ActionStart is broadcast to selectActionItem on press and to
 * looseActionItem on release. Presses and releases are ignored while the game is paused (timeScale
 * 0).
 */
using UnityEngine;

[System.Serializable]
public class ObjectDrag : MonoBehaviour{
	public	GameObject	dragTarget;
	public	GameObject	selectActionItem;
	public	GameObject	looseActionItem;
	private float	prePosX;
	private float	prePosY;
	private float	moveX;
	private float	moveY;
	    private HoseStateManager	instance;
    public void Awake() {
	    instance	= HoseStateManager.GetInstance();
    }
    public void Start() {
    }
	public void OnMouseDown() {
		Debug.Log("down");
		if(Time.timeScale == 0) return;
		instance.SetState(HoseStateManager.HOSE_SELECT);
		prePosX	= Input.mousePosition.x;
		prePosY	= Input.mousePosition.y;
		selectActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	public void OnMouseDrag(){
		moveX	= Input.mousePosition.x - prePosX;
		moveY	= Input.mousePosition.y - prePosY;
		// Pixel deltas are scaled by screen height: on a 720-pixel screen, 48 px right moves x by
		// 48/480 = 0.1 units, and 36 px up moves y by 36/360 = 0.1.
		float curPosX	= dragTarget.transform.position.x+ moveX / (Screen.height/1.5f);
		Vector3 dragPosition	= dragTarget.transform.position;
		dragPosition.x	= curPosX;
		dragTarget.transform.position = dragPosition;
		float curPosY	= dragTarget.transform.position.y + moveY / (Screen.height/2);
		dragPosition	= dragTarget.transform.position;
		dragPosition.y	= curPosY;
		dragTarget.transform.position = dragPosition;
		
		// Stores this frame's pointer so the next drag frame moves only by the new delta.
		prePosX	= Input.mousePosition.x;
		prePosY	= Input.mousePosition.y;
	}
   public void OnMouseUp() {
   		if(Time.timeScale == 0) return;
        instance.SetState(HoseStateManager.HOSE_DONT_SELECT);
		looseActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
   }
}
