/*
 * Acts as a trigger zone that reports to the game controller while a Player-tagged collider is
 * inside. Entering sends SetSuccessBox(true) followed by this object as SetCollisionBox, and
 * leaving sends SetSuccessBox(false). SetFollowStar passes a SetStart message on to the star
 * object.
 */
using UnityEngine;

[System.Serializable]
public class CheckBox_JumpSuccess : MonoBehaviour
{
	public GameObject gameController;
	public GameObject obj_Star;
	
	// Use this for initialization
	public virtual void  Start (){
		// Falls back to the object tagged GameController; if none exists, triggers report nothing.
		if(gameController == null)
			gameController = GameObject.FindWithTag("GameController");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.tag == "Player")
			if(gameController != null) {
				gameController.SendMessage("SetSuccessBox", true, SendMessageOptions.DontRequireReceiver );
				gameController.SendMessage("SetCollisionBox", gameObject, SendMessageOptions.DontRequireReceiver );
			}
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		if(other.gameObject.tag == "Player")
			if(gameController != null) {
				gameController.SendMessage("SetSuccessBox", false, SendMessageOptions.DontRequireReceiver );
				
			}
	}
	
	public virtual void  SetFollowStar (){
		if(obj_Star != null)
			obj_Star.SendMessage("SetStart", SendMessageOptions.DontRequireReceiver );
	}
	
	public virtual void  Main (){}
}
