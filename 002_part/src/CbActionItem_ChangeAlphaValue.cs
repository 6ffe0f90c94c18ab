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
				float num = target.renderer.material.color.a - Time.deltaTime * speed;
				Color color = target.renderer.material.color;
				color.a = num;
				target.renderer.material.color = color;
			}
			else
			{
				float num4 = alphaValue;
				Color color3 = target.renderer.material.color;
				color3.a = num4;
				target.renderer.material.color = color3;
				bActionStart = false;
			}
		}
		else if (target.renderer.material.color.a <= alphaValue)
		{
			float num7 = target.renderer.material.color.a + Time.deltaTime * speed;
			Color color5 = target.renderer.material.color;
			color5.a = num7;
			target.renderer.material.color = color5;
		}
		else
		{
			float num10 = alphaValue;
			Color color7 = target.renderer.material.color;
			color7.a = num10;
			target.renderer.material.color = color7;
			bActionStart = false;
		}
	}
	
	public virtual IEnumerator ActionStart()
	{
		float curAlphaValue = target.renderer.material.color.a;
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
