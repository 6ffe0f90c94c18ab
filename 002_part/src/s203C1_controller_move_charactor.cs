/*
 * Moves move_target sideways across stepSize lanes. Move(0) steps left and any other value steps
 * right. The lane index is clamped to 0..stepSize-1.
 */
using UnityEngine;

[System.Serializable]
public class s203C1_controller_move_charactor : MonoBehaviour {

	int LEFT = 0;
	int RIGHT = 1;
	
	int curPosIndex = 2;

	public GameObject move_target;
	public int	stepSize;
	public float moveXInterval = 0.1f;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void Move(int direction)
	{
		if( direction == LEFT )
		{
			curPosIndex--;
			if( curPosIndex < 0 )
				curPosIndex = 0;
		}
		else
		{
			curPosIndex++;
			if( curPosIndex > stepSize-1 )
				curPosIndex = stepSize-1;
		}

		
		if( curPosIndex < 0 || curPosIndex >= stepSize )
			return;
			
		// Lane 2 sits at x = 0. With moveXInterval 0.1, lane 0 gives x = -0.2 and lane 4 gives x =
		// 0.2; y and z are kept.
		float nextPosX = moveXInterval*(curPosIndex-2);
			
		Vector3 pos = move_target.transform.position;
		
		pos.x = nextPosX;
		
		move_target.transform.position = pos;
	}
}
