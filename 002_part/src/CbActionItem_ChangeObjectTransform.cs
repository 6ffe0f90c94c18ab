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
	public float scale;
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
		Vector3 vector = default(Vector3);
		Vector3 vector2 = default(Vector3);
		if (target_Transform != null)
		{
			vector = target_Transform.position;
			vector2 = target_Transform.rotation.eulerAngles;
		}
		for (int num = 0; num < obj_Move.Length; num++)
		{
			if (scale > 0)
			{
				if (b2DScale)
				{
					iTween.ScaleTo(obj_Move[num], iTween.Hash(
						"x",
						scale,
						"y",
						scale,
						"time",
						movingTime));
				}
				else
				{
					iTween.ScaleTo(obj_Move[num], iTween.Hash(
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
				iTween.MoveTo(obj_Move[num], iTween.Hash(
					"position",
					vector,
					"time",
					movingTime));
			}
			if (target_Transform != null && (vector2.x != 0 || vector2.y != 0 || vector2.z != 0))
			{
				iTween.RotateTo(obj_Move[num], iTween.Hash(
					"islocal",
					false,
					"x",
					vector2.x,
					"y",
					vector2.y,
					"z",
					vector2.z,
					"time",
					movingTime));
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
