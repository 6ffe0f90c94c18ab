/*
 * While enabled, scrolls a road backdrop by moving its parent 0.2 units back along z every physics
 * step, recycling child pieces as it passes set limits.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RoadBackgroundManager : MonoBehaviour
{
	public float delayTime;
	public GameObject backgroundParent;
	public GameObject[] backgroundChild;
	public GameObject endActionItem;
	public bool bBackgroundChange;

	private GameObject backgroundFirst;
	private GameObject backgroundSecond;
	
	private int changeCount;
	private int touchDownCount;
	private int limitPosition = -25;

	// Use this for initialization
	public virtual void Start ()
	{

	}

	public virtual void FixedUpdate()
	{
		if ( bBackgroundChange == true )
		{
			backgroundParent.transform.localPosition = new Vector3 ( backgroundParent.transform.localPosition.x, backgroundParent.transform.localPosition.y, backgroundParent.transform.localPosition.z - 0.2f );
			
			// Each time the parent passes the limit, the next child in rotation jumps 203 units
			// forward and the limit moves 29 units further back; e.g. crossing -25 moves child 0
			// and sets the next limit to -54.
			if ( backgroundParent.transform.localPosition.z < limitPosition )
			{
				backgroundChild[changeCount%backgroundChild.Length].transform.localPosition = new Vector3 ( backgroundChild[changeCount%backgroundChild.Length].transform.localPosition.x, backgroundChild[changeCount%backgroundChild.Length].transform.localPosition.y, backgroundChild[changeCount%backgroundChild.Length].transform.localPosition.z + 203 );
			
				changeCount++;
				
				limitPosition = limitPosition - 29;
			}
		}
	}

	public virtual void AnimationStart()
	{
		bBackgroundChange = true;
	}

	public virtual void AnimationStop()
	{
		bBackgroundChange = false;
	}

	public virtual void Main () {}
}
