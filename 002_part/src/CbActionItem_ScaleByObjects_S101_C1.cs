/*
 * Scales a set of objects with iTween after a delay, once a start request arrives. A start call
 * sets a flag and restarts the TimeCheck coroutine, which waits delayTime, runs ActionPlay and
 * clears the flag. StartSuccessAction and StartFailAction set the flag only when bSuccessAction
 * matches their kind, but both restart the coroutine either way.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CbActionItem_ScaleByObjects_S101_C1 : MonoBehaviour
{
	public bool bSuccessAction = true;
	public float delayTime;
	bool bActionStart;
	
	//------------------------------------
	public float movingTime = 1.5f;
	public GameObject[] objs_Move;
	public float scale = 1;
	//------------------------------------

	//	Use this for initialization
	public virtual void Start ()
	{
		bActionStart = false;
	}
	
	public virtual void ResetData ()
	{
		bActionStart = false;
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
	}
	
	/// <summary>
	/// Polls every frame instead of running once, so a flag set just before the restart is caught
	/// on the first pass; while the flag is false the loop only yields null.
	/// </summary>
	public virtual IEnumerator TimeCheck ()
	{
		while (true)
		{
			if (bActionStart)
			{
				yield return new WaitForSeconds (delayTime);
				ActionPlay ();
				bActionStart = false;
			}

			yield return null;
		}
	}

	public virtual void StartSuccessAction ()
	{
		if (bSuccessAction)
			bActionStart = true;

		StopCoroutine ("TimeCheck");
		StartCoroutine ("TimeCheck");
	}
	
	public virtual void StartFailAction ()
	{
		if (!bSuccessAction)
			bActionStart = true;

		StopCoroutine ("TimeCheck");
		StartCoroutine ("TimeCheck");
	}
	
	public virtual void ActionStart ()
	{
		bActionStart = true;

		StopCoroutine ("TimeCheck");
		StartCoroutine ("TimeCheck");
	}

	public virtual void ActionPlay()
	{
		// ScaleBy multiplies each object's current scale by the amount, so with scale 2 two plays
		// give four times the size.
		for(int i=0; i<objs_Move.Length; i++)
			iTween.ScaleBy(objs_Move[i], iTween.Hash("amount", new Vector3(scale, scale, scale), "time",movingTime, "easetype", iTween.EaseType.linear));
	}
}
