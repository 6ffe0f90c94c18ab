/*
 * Sets material colours from inspector values on a 0–255 scale and can later restore them. Start
 * records the original colour of itemObj and of each multiObj entry. ActionStart is a coroutine
 * that waits delayTime and writes the new channels. ActionReturn is a coroutine that waits
 * delayReturnTime and writes the recorded colours back. In index mode only multiObj[index] is
 * changed or restored, with index set by SetIndex; otherwise every entry is. Neither coroutine is
 * started here, so callers must start them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class CbActionItem_ChangeRGBAValue : MonoBehaviour
{
	public GameObject itemObj;
	public GameObject[] multiObj;
	public float delayTime;
	public float delayReturnTime;
	/// <summary>
	/// Channel values are divided by 255 when written; for example, 128 becomes about 0.502.
	/// </summary>
	public float redValue;
	public float greenValue;
	public float blueValue;
	public float alphaValue;
	public bool bIndexMode;
	private int index;
	/// <summary>
	/// Held as Color32, so restored colours are rounded to 8-bit steps.
	/// </summary>
	private Color32 origin_colValue;
	private Color32[] origin_colValue_mul;
	public CbActionItem_ChangeRGBAValue()
	{
		// Default 255 writes alpha as 1.0, fully opaque.
		alphaValue = 255;
	}
	
	public virtual void Start()
	{
		if (itemObj != null)
		{
			origin_colValue = itemObj.renderer.material.color;
		}
		// The snapshot is taken once at Start, so ActionReturn restores the colours from then, not
		// from just before ActionStart.
		if (multiObj.Length > 0)
		{
			origin_colValue_mul = new Color32[multiObj.Length];
			if (bIndexMode)
			{
				for (int j = 0; j < multiObj.Length; j++)
				{
					origin_colValue_mul[j] = multiObj[j].renderer.material.color;
				}
				origin_colValue_mul[index] = multiObj[index].renderer.material.color;
			}
			else
			{
				for (int i = 0; i < multiObj.Length; i++)
				{
					origin_colValue_mul[i] = multiObj[i].renderer.material.color;
				}
			}
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual IEnumerator ActionStart()
	{
		yield return new WaitForSeconds(delayTime);
		if (itemObj != null)
		{
			// Each channel is written back separately; the net effect replaces r, g and b and then
			// alpha, one at a time.
			Color withRed = itemObj.renderer.material.color;
			withRed.r = redValue / 255f;
			itemObj.renderer.material.color = withRed;
			Color withGreen = itemObj.renderer.material.color;
			withGreen.g = greenValue / 255f;
			itemObj.renderer.material.color = withGreen;
			Color withBlue = itemObj.renderer.material.color;
			withBlue.b = blueValue / 255f;
			itemObj.renderer.material.color = withBlue;
			if (!RuntimeServices.EqualityOperator(itemObj.renderer.material.color.a, null))
			{
				Color withAlpha = itemObj.renderer.material.color;
				withAlpha.a = alphaValue / 255f;
				itemObj.renderer.material.color = withAlpha;
			}
		}
		if (multiObj.Length > 0)
		{
			// Index mode touches only multiObj[index], so index must lie inside multiObj.
			if (bIndexMode)
			{
				Color withRed = multiObj[index].renderer.material.color;
				withRed.r = redValue / 255f;
				multiObj[index].renderer.material.color = withRed;
				Color withGreen = multiObj[index].renderer.material.color;
				withGreen.g = greenValue / 255f;
				multiObj[index].renderer.material.color = withGreen;
				Color withBlue = multiObj[index].renderer.material.color;
				withBlue.b = blueValue / 255f;
				multiObj[index].renderer.material.color = withBlue;
				if (!RuntimeServices.EqualityOperator(multiObj[index].renderer.material.color.a, null))
				{
					Color withAlpha = multiObj[index].renderer.material.color;
					withAlpha.a = alphaValue / 255f;
					multiObj[index].renderer.material.color = withAlpha;
				}
			}
			else
			{
				for (int i = 0; i < multiObj.Length; i++)
				{
					Color withRed = multiObj[i].renderer.material.color;
					withRed.r = redValue / 255f;
					multiObj[i].renderer.material.color = withRed;
					Color withGreen = multiObj[i].renderer.material.color;
					withGreen.g = greenValue / 255f;
					multiObj[i].renderer.material.color = withGreen;
					Color withBlue = multiObj[i].renderer.material.color;
					withBlue.b = blueValue / 255f;
					multiObj[i].renderer.material.color = withBlue;
					if (!RuntimeServices.EqualityOperator(multiObj[i].renderer.material.color.a, null))
					{
						Color withAlpha = multiObj[i].renderer.material.color;
						withAlpha.a = alphaValue / 255f;
						multiObj[i].renderer.material.color = withAlpha;
					}
				}
			}
		}
	}
	
	public virtual IEnumerator ActionReturn()
	{
		yield return new WaitForSeconds(delayReturnTime);
		if (itemObj != null)
		{
			itemObj.renderer.material.color = origin_colValue;
		}
		if (multiObj.Length > 0)
		{
			if (bIndexMode)
			{
				// Restores only the indexed entry; index must still match the one used by
				// ActionStart to undo the same object.
				multiObj[index].renderer.material.color = origin_colValue_mul[index];
			}
			else
			{
				for (int i = 0; i < multiObj.Length; i++)
				{
					multiObj[i].renderer.material.color = origin_colValue_mul[i];
				}
			}
		}
	}
	
	/// <summary>
	/// Read by both ActionStart and ActionReturn with no range check.
	/// </summary>
	public virtual void SetIndex(int input)
	{
		index = input;
	}
	
	public virtual void Main()
	{
	}
	
}
