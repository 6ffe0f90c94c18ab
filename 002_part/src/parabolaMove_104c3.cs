/*
 * ActionStart lobs core up and back down along the axis named by rotationAxis while moving
 * parentObject in a straight line to a berry slot, which together trace an arc. Heart slots are
 * used until berryTypeChange switches to smile slots. When the move ends, iTween calls disappear,
 * which deactivates this object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class parabolaMove_104c3 : MonoBehaviour
{
	private int cnt;
	public GameObject parentObject;
	public GameObject core;
	
	public float lobHeight = 1;
	public float lobTime = 0.7f;
	public string rotationAxis = "y";
	public float delayTime;
	
	public GameObject[] berrysPosHeart;
	public GameObject[] berrysPosSmile;
	public bool berryType = true;

	public virtual IEnumerator ActionStart ( int cnt  )
	{
		yield return new WaitForSeconds( delayTime );
		
		// rotationAxis is passed as the iTween key, so it names the axis moved. The rise takes
		// half of lobTime with ease-out, and the fall starts after that half with ease-in. With
		// lobTime 0.7, each leg lasts 0.35 seconds and the straight move lasts the full 0.7.
		iTween.MoveBy( core,iTween.Hash( new object[]{
				rotationAxis,
				lobHeight,
				"time",
				lobTime / 2,
				"easeType",
				iTween.EaseType.easeOutQuad
		} ) );
		
		iTween.MoveBy( core,iTween.Hash( new object[]{
				rotationAxis,
				- lobHeight,
				"time",
				lobTime / 2,
				"delay",
				lobTime / 2,
				"easeType",
				iTween.EaseType.easeInCubic
		} ) );
		
		if( berryType ==true )
		{
			// cnt must be a valid index into whichever slot array is chosen.
			iTween.MoveTo( parentObject,iTween.Hash( new object[]{
					"position",
					berrysPosHeart[ cnt ].transform.position,
					"time",
					lobTime,
					"easeType",
					iTween.EaseType.linear,
					"oncomplete",
					"disappear",
					"oncompletetarget",
					gameObject
			} ) );
		}
		else
		{
			iTween.MoveTo( parentObject,iTween.Hash( new object[]{
					"position",
					berrysPosSmile[ cnt ].transform.position,
					"time",
					lobTime,
					"easeType",
					iTween.EaseType.linear,
					"oncomplete",
					"disappear",
					"oncompletetarget",
					gameObject
			} ) );
		}		
	}
	
	public virtual void berryTypeChange ()
	{
		berryType = false;
	}

	public virtual void disappear ()
	{
		gameObject.SetActive( false );
	}
}
