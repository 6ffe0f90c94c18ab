/*
 * Sets the enabled state of the Collider on each object in colliderItems to bEnalbe after a delay.
 * Triggers arm a flag and restart TimeCheck, which waits delayTime and then runs ActionPlay once
 * per arming. ActionPlay walks the list through the UnityScript runtime enumerator, coerces each
 * entry to GameObject and skips null entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class CbActionItem_DisableCollider : MonoBehaviour
{
	public List<GameObject> colliderItems;
	/// <summary>
	/// Value written to every collider's enabled flag: true turns the colliders on, false turns
	/// them off.
	/// </summary>
	public bool bEnalbe;
	public bool bSuccessAction;
	public float delayTime;
	private bool bActionStart;
	public CbActionItem_DisableCollider()
	{
		// The list starts empty, so ActionPlay changes nothing until items are added.
		colliderItems = new List<GameObject>();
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
		GameObject go = null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(colliderItems);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			go = (GameObject)current;
			// Null entries, including destroyed objects, are skipped.
			if (go != null)
			{
				go.collider.enabled = bEnalbe;
				UnityRuntimeServices.Update(enumerator, go);
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
