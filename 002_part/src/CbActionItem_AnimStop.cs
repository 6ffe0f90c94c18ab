/*
 * Stops a named clip on an Animation component after a delay. Each trigger arms a flag and
 * restarts the TimeCheck coroutine. StartSuccessAction and StartFailAction arm it only when
 * bSuccessAction matches; ActionStart and AnimStop always arm it. TimeCheck polls the flag every
 * frame, waits delayTime seconds, calls ActionStop and then clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CbActionItem_AnimStop : MonoBehaviour
{
	/// <summary>
	/// Chooses which trigger arms the stop: true for StartSuccessAction, false for StartFailAction.
	/// </summary>
	public bool bSuccessAction;
	public float delayTime;
	private bool bActionStart;
	public Animation target_Anim;
	public string index_Anim;
	public CbActionItem_AnimStop()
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
				ActionStop();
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
		// Restarting by name drops any wait in progress, so a second trigger within delayTime
		// restarts the full delay while the flag stays set.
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
	
	public virtual void ActionStop()
	{
		if (target_Anim == null)
		{
			return;
		}
		// Returns without stopping when no clip has the name index_Anim.
		if (target_Anim.animation[index_Anim] == null)
		{
			return;
		}
		target_Anim.Stop(index_Anim);
	}
	
	public virtual void AnimStop(string index)
	{
		// The name is stored before arming, so the delayed ActionStop uses this clip.
		index_Anim = index;
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void Main()
	{
	}
	
}
