/*
 * At Start, picks which action method to call from actionType, which is scale by default; none
 * calls neither method.
 */
using UnityEngine;

public class SpriteAction : MonoBehaviour
{
	public enum ActionType
	{
		none, 
		scale, 
		rotate
	}

	public ActionType actionType = ActionType.scale;
	// Use this for initialization
	void Start()
	{
		switch (actionType)
		{
		case ActionType.scale:
			ScaleAction ();
			break;
		case ActionType.rotate:
			RotateAction ();
			break;
		default:
			break;
		}
	}


	void ScaleAction()
	{

	}

	void RotateAction()
	{

	}
}
