/*
 * Deactivates either all of obj_Disables or the single one at index_Disable after a delay. There
 * is no bSuccessAction filter: StartSuccessAction, StartFailAction and ActionStart all arm it and
 * restart TimeCheck. TimeCheck waits delayTime and calls ActionPlay. In index mode, SetIndex or
 * AddIndex_Disable can change the target until the delay ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CbActionItem_DisableObjects : MonoBehaviour
{
	public float delayTime;
	private bool bActionStart;
	public bool bIndexMode;
	public GameObject[] obj_Disables;
	/// <summary>
	/// The index is read when ActionPlay runs, not when the action is triggered.
	/// </summary>
	private int index_Disable;
	public CbActionItem_DisableObjects()
	{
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
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void StartFailAction()
	{
		bActionStart = true;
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
		if (bIndexMode)
		{
			obj_Disables[index_Disable].SetActive(false);
		}
		else
		{
			for (int i = 0; i < obj_Disables.Length; i++)
			{
				obj_Disables[i].SetActive(false);
			}
		}
	}
	
	public virtual void SetIndex(int index)
	{
		index_Disable = index;
	}
	
	public virtual void AddIndex_Disable()
	{
		// The index stops at the last element; with 3 objects it goes 0, 1, 2 and then stays at 2.
		if (index_Disable < obj_Disables.Length - 1)
		{
			index_Disable++;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
