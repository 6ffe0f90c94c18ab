/*
 * Handles dropped cards. A card dropped while the clam's trigger is set flies to the clam center
 * and stays there; otherwise it returns to its base position and a fail dialog shows. Every second
 * successful drop completes one clam round, and NextStage ends the game after three rounds.
 */
using UnityEngine;

public class GameController_DragShell_lv1_Review_3rd_C2 : MonoBehaviour
{
	public Touch_Controller_Multi touchController;
	public GameObject dialog_End;
	public GameObject switchTouchMode;
	public GameObject clam;
	public Transform clamCenterPosition;
	public GameObject[] dialog_Success;
	public GameObject dialog_Fail;
	public GameObject sound_Fly;
	public GameObject sound_Touch;

	private int dragCount;
	private int completeCount;
	private int _COMPLETECOUNT;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	//Designated initializer. Can be used to assign default values
	public GameController_DragShell_lv1_Review_3rd_C2()
	{
		this._COMPLETECOUNT = 3;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public virtual void HitObject(Transform t)
	{
		if(t.gameObject.tag == "UFO")
		{
			sound_Touch.SetActive(true);
		}
	}
	
	public virtual void NULLHitObject()
	{
		
	}
	
	public virtual void TouchPositionFeedback(Vector3 v)
	{
		
	}
	
	public virtual void DragObject(Transform t)
	{
	}
	
	public virtual void ActionObject(Transform t)
	{
		if(((Clam_lv1_Review_3rd_C1)clam.GetComponent(typeof(Clam_lv1_Review_3rd_C1))).GetTrigger())
		{
			sound_Fly.SetActive(true);
			dialog_Success[Random.Range(0, dialog_Success.Length)].SetActive(true);
			t.SendMessage("GotoTargetPositionEnd", clamCenterPosition.position);
			// This is sent after the move starts but before it finishes, so CompleteGotoPosition
			// leaves the collider off.
			t.SendMessage("SetMoveEnd");
			dragCount++;
			// Two cards make one pair: the second drop resets dragCount to 0 and raises
			// completeCount.
			if(dragCount >= 2)
			{
				clam.SendMessage("ActionComplete");
				dragCount = 0;
				completeCount++;
			}
		}
		else
		{
			t.SendMessage("GotoBasePosition");
			dialog_Fail.SetActive(true);
		}
	}
	
	public virtual void NextStage()
	{
		// With _COMPLETECOUNT at 3, the NextStage after the third pair shows the end dialog
		// instead of returning to touch mode.
		if(completeCount >= _COMPLETECOUNT)
		{
			End();
			return;
		}
		
		switchTouchMode.SetActive(true);
	}
	
	public virtual void End()
	{
		dialog_End.SetActive(true);	
	}
}
