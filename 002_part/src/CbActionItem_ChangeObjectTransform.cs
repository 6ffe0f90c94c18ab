/*
 * Uses iTween to animate every object in obj_Move over movingTime seconds after a delay. Each
 * object is scaled to a uniform scale and moved to target_Transform's world position and rotation.
 * Triggers arm a flag and restart TimeCheck, which waits delayTime and calls ActionPlay once per
 * arming. A part is skipped when its input is absent: scaling when scale is zero or below, moving
 * and rotating when target_Transform is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CbActionItem_ChangeObjectTransform : MonoBehaviour
{
	public bool bSuccessAction;
	public float delayTime;
	private bool bActionStart;
	public float movingTime;
	public GameObject[] obj_Move;
	public Transform target_Transform;
	/// <summary>
	/// Zero or negative leaves the objects' scale untouched.
	/// </summary>
	public float scale;
	/// <summary>
	/// When set, only x and y are tweened and z keeps its current value.
	/// </summary>
	public bool b2DScale;
	public CbActionItem_ChangeObjectTransform()
	{
		bSuccessAction = true;
		movingTime = 1.5f;
	}
	
	public virtual void Start()
	{
		bActionStart = false;
	}
	
	public virtual void ResetData()
	{
		bActionStart = false;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual IEnumerator TimeCheck()
	{
		while (true)
		{
			if (bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				ActionPlay();
				bActionStart = false;
			}
			yield return null;
		}
	}
	
	public virtual void StartSuccessAction()
	{
		if (bSuccessAction)
		{
			bActionStart = true;
		}
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void StartFailAction()
	{
		if (!bSuccessAction)
		{
			bActionStart = true;
		}
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void ActionStart()
	{
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void ActionPlay()
	{
		// Read once before the loop so every object gets the same target.
		Vector3 targetPosition = default(Vector3);
		Vector3 targetAngles = default(Vector3);
		if (target_Transform != null)
		{
			targetPosition = target_Transform.position;
			targetAngles = target_Transform.rotation.eulerAngles;
		}
		for (int i = 0; i < obj_Move.Length; i++)
		{
			if (scale > 0)
			{
				if (b2DScale)
				{
					iTween.ScaleTo(obj_Move[i], iTween.Hash(
						"x",
						scale,
						"y",
						scale,
						"time",
						movingTime));
				}
				else
				{
					iTween.ScaleTo(obj_Move[i], iTween.Hash(
						"x",
						scale,
						"y",
						scale,
						"z",
						scale,
						"time",
						movingTime));
				}
			}
			if (target_Transform != null)
			{
				iTween.MoveTo(obj_Move[i], iTween.Hash(
					"position",
					targetPosition,
					"time",
					movingTime));
			}
			// A world rotation of exactly (0,0,0) is treated as no rotation, so objects keep their
			// angles. islocal false makes the angles world-space, matching the eulerAngles read
			// from rotation.
			if (target_Transform != null && (targetAngles.x != 0 || targetAngles.y != 0 || targetAngles.z != 0))
			{
				iTween.RotateTo(obj_Move[i], iTween.Hash(
					"islocal",
					false,
					"x",
					targetAngles.x,
					"y",
					targetAngles.y,
					"z",
					targetAngles.z,
					"time",
					movingTime));
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
