/*
 * Deactivates a GameObject chosen at runtime after a delay. SetObject assigns the target.
 * StartSuccessAction and StartFailAction arm the action according to bSuccessAction; ActionStart
 * arms it always. Each trigger restarts TimeCheck, which waits delayTime and calls ActionPlay. The
 * target is read only when the delay ends, so calling SetObject during the wait changes which
 * object is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CbActionItem_DisalbeDynamicObject : MonoBehaviour
{
	public bool bSuccessAction;
	public float delayTime;
	private bool bActionStart;
	public GameObject obj_Disable;
	public CbActionItem_DisalbeDynamicObject()
	{
		bSuccessAction = true;
	}
	
	public virtual void Start()
	{
		bActionStart = false;
	}
	
	public virtual void ResetData()
	{
		bActionStart = false;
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
		// With no target assigned, nothing happens.
		if (obj_Disable == null)
		{
			return;
		}
		obj_Disable.SetActive(false);
	}
	
	public virtual void SetObject(GameObject target)
	{
		obj_Disable = target;
	}
	
	public virtual void Main()
	{
	}
	
}
