/*
 * On StartMove, tweens SourceObj toward MoveTargetObj through iTween. Position, local rotation and
 * scale are each switched by their own flag and use their own time and ease type.
 */
using UnityEngine;

public class e103_MoveToTarget : MonoBehaviour 
{
	public GameObject SourceObj;
	public GameObject MoveTargetObj;
	public bool isScale = false;
	public bool isMove = true;
	public float MoveTime = 0.3f;
	public string MoveEaseType = "linear";
	
	public bool isRotate = true;
	public Vector3 vRotation = Vector3.zero;
	public float RotateTime = 0.3f;
	public string RotateEaseType = "linear";

	public float ScaleTime = 0.3f;
	public string ScaleEaseType = "linear";
	void Start () {

	}
	public void StartMove()
	{
		MoveAction();
	}
	void MoveAction()
	{
		if(isMove)
		{
			// Passing the target's Transform makes iTween use its position as the end point.
			iTween.MoveTo(SourceObj, iTween.Hash("position" , MoveTargetObj.transform , "time" , MoveTime , "easetype" , MoveEaseType ) );
		}
		if(isRotate)
		{
			// Rotation goes to the fixed vRotation in local space, not to the target's rotation.
			iTween.RotateTo(SourceObj, iTween.Hash("rotation" , vRotation , "time" , RotateTime , "easetype" , RotateEaseType , "islocal" , true) );
		}
		if(isScale)
		{
			iTween.ScaleTo(SourceObj, iTween.Hash("scale" , MoveTargetObj.transform , "time" , ScaleTime , "easetype" , ScaleEaseType , "islocal" , true) );
		}
	}
}
