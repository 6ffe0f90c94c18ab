/*
 * Moves a renderer's material alpha toward alphaValue at speed units per second after a delay. The
 * caller must start ActionStart as a coroutine. It picks the direction from the current alpha,
 * waits delayTime, then sets the flag that lets Update step the alpha each frame. When the alpha
 * reaches the target, Update snaps it there and clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CbActionItem_ChangeAlphaValue : MonoBehaviour
{
	public GameObject target;
	public float delayTime;
	public float alphaValue;
	public float speed;
	/// <summary>
	/// True when the current alpha is above alphaValue and has to fall.
	/// </summary>
	private bool bFadeOut;
	private bool bActionStart;
	public CbActionItem_ChangeAlphaValue()
	{
		speed = 1;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (!bActionStart)
		{
			return;
		}
		if (bFadeOut)
		{
			if (target.renderer.material.color.a > alphaValue)
			{
				float alpha = target.renderer.material.color.a - Time.deltaTime * speed;
				Color color = target.renderer.material.color;
				color.a = alpha;
				target.renderer.material.color = color;
			}
			else
			{
				Color color = target.renderer.material.color;
				color.a = alphaValue;
				target.renderer.material.color = color;
				bActionStart = false;
			}
		}
		else if (target.renderer.material.color.a <= alphaValue)
		{
			// The rising test uses <=, so alpha can step past the target once before the next
			// frame snaps it back. Example: alpha 0.45, target 0.5, step 0.1 gives 0.55, then 0.5.
			float alpha = target.renderer.material.color.a + Time.deltaTime * speed;
			Color color = target.renderer.material.color;
			color.a = alpha;
			target.renderer.material.color = color;
		}
		else
		{
			Color color = target.renderer.material.color;
			color.a = alphaValue;
			target.renderer.material.color = color;
			bActionStart = false;
		}
	}
	
	public virtual IEnumerator ActionStart()
	{
		float curAlphaValue = target.renderer.material.color.a;
		// Equal alpha counts as rising, so Update still takes one step up before snapping back to
		// the target.
		if (curAlphaValue <= alphaValue)
		{
			bFadeOut = false;
		}
		else
		{
			bFadeOut = true;
		}
		yield return new WaitForSeconds(delayTime);
		bActionStart = true;
	}
	
	public virtual void Main()
	{
	}
	
}
