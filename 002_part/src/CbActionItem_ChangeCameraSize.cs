/*
 * Eases a camera's orthographicSize toward a target after a delay. Triggers arm a flag and restart
 * TimeCheck, which waits delayTime and calls ActionPlay. ActionPlay sets a direction (bPluse grows
 * the size, bMinus shrinks it) and restarts ChangeCameraSize. That coroutine steps the size by
 * speed_ChangeSize per second each frame and snaps to the target once reached. It keeps running
 * afterwards, idle while both direction flags are false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CbActionItem_ChangeCameraSize : MonoBehaviour
{
	public bool bSuccessAction;
	public float delayTime;
	private bool bActionStart;
	public Camera cam;
	public float speed_ChangeSize;
	public float orthographicSize;
	private bool bPluse;
	private bool bMinus;
	public CbActionItem_ChangeCameraSize()
	{
		bSuccessAction = true;
		speed_ChangeSize = 1;
		orthographicSize = 4f;
	}
	
	public virtual void Start()
	{
		bActionStart = false;
		bPluse = false;
		bMinus = false;
	}
	
	public virtual void ResetData()
	{
		bActionStart = false;
		bPluse = false;
		bMinus = false;
		// Only sets a direction; no coroutine is started, so the size moves here only if
		// ChangeCameraSize is already running.
		if (cam.orthographicSize < orthographicSize)
		{
			bPluse = true;
		}
		else
		{
			bMinus = true;
		}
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
		Debug.Log("StartSuccessAction");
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
		bPluse = false;
		bMinus = false;
		if (cam.orthographicSize < orthographicSize)
		{
			bPluse = true;
		}
		else
		{
			bMinus = true;
		}
		// Restarting replaces any earlier easing, so only one coroutine writes the size.
		StopCoroutine("ChangeCameraSize");
		StartCoroutine("ChangeCameraSize");
	}
	
	public virtual IEnumerator ChangeCameraSize()
	{
		while (true)
		{
			if (bPluse)
			{
				if (cam.orthographicSize < orthographicSize)
				{
					// Example: size 3, target 4, speed 1 at 60 fps adds about 0.0167 a frame and
					// reaches 4 in about a second. The following frame sets exactly 4.
					cam.orthographicSize += Time.deltaTime * speed_ChangeSize;
				}
				else
				{
					cam.orthographicSize = orthographicSize;
					bPluse = false;
				}
			}
			// A separate if rather than else; ActionPlay and ResetData set only one flag, so one
			// branch acts per frame.
			if (bMinus)
			{
				if (cam.orthographicSize > orthographicSize)
				{
					cam.orthographicSize -= Time.deltaTime * speed_ChangeSize;
				}
				else
				{
					cam.orthographicSize = orthographicSize;
					bMinus = false;
				}
			}
			yield return null;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
