/*
 * Moves its object toward obj_Target by a fixed 0.2 units per frame after StartMoving; StopMoving
 * returns it to its Start position.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour {

	public Transform obj_Target;
	private Vector3 orignPosition;
	private Vector3 myPosition;
	private Vector3 tempDirection;

	private bool bStartMoving = false;

	// Use this for initialization
	public void Start () {
		orignPosition = this.transform.position;
		myPosition = this.transform.position;

		myPosition.y = 1f;
	}
	
	// Update is called once per frame
	public void Update () {
		if( bStartMoving == true )
		{
			// The direction comes from myPosition, which is fixed at Start with y set to 1, so the
			// heading stays constant.
			tempDirection = ( obj_Target.position - myPosition );
			tempDirection.Normalize();
			
			this.transform.position += ( tempDirection * 0.2f );
		}
	}

	public void StartMoving()
	{
		bStartMoving = true;
	}

	public void StopMoving()
	{
		bStartMoving = false;
		this.transform.position = orignPosition;
	}

}
