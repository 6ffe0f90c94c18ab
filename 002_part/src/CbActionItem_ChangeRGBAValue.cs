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
	public float redValue;
	public float greenValue;
	public float blueValue;
	public float alphaValue;
	public bool bIndexMode;
	private int index;
	private Color32 origin_colValue;
	private Color32[] origin_colValue_mul;
	public CbActionItem_ChangeRGBAValue()
	{
		alphaValue = 255;
	}
	
	public virtual void Start()
	{
		if (itemObj != null)
		{
			Color color = itemObj.renderer.material.color;
			origin_colValue = color;
		}
		if (multiObj.Length > 0)
		{
			origin_colValue_mul = new Color32[multiObj.Length];
			if (bIndexMode)
			{
				for (int j = 0; j < multiObj.Length; j++)
				{
					Color colorAll = multiObj[j].renderer.material.color;
					origin_colValue_mul[j] = colorAll;
				}
				ref Color32 reference = ref origin_colValue_mul[index];
				Color color = multiObj[index].renderer.material.color;
				reference = color;
			}
			else
			{
				for (int i = 0; i < multiObj.Length; i++)
				{
					Color color = multiObj[i].renderer.material.color;
					origin_colValue_mul[i] = color;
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
			float num = redValue / 255f;
			Color color = itemObj.renderer.material.color;
			color.r = num;
			itemObj.renderer.material.color = color;
			float num4 = greenValue / 255f;
			Color color3 = itemObj.renderer.material.color;
			color3.g = num4;
			itemObj.renderer.material.color = color3;
			float num7 = blueValue / 255f;
			Color color5 = itemObj.renderer.material.color;
			color5.b = num7;
			itemObj.renderer.material.color = color5;
			if (!RuntimeServices.EqualityOperator(itemObj.renderer.material.color.a, null))
			{
				float num10 = alphaValue / 255f;
				Color color7 = itemObj.renderer.material.color;
				color7.a = num10;
				itemObj.renderer.material.color = color7;
			}
		}
		if (multiObj.Length > 0)
		{
			if (bIndexMode)
			{
				float num13 = redValue / 255f;
				Color color9 = multiObj[index].renderer.material.color;
				color9.r = num13;
				multiObj[index].renderer.material.color = color9;
				float num16 = greenValue / 255f;
				Color color11 = multiObj[index].renderer.material.color;
				color11.g = num16;
				multiObj[index].renderer.material.color = color11;
				float num19 = blueValue / 255f;
				Color color13 = multiObj[index].renderer.material.color;
				color13.b = num19;
				multiObj[index].renderer.material.color = color13;
				if (!RuntimeServices.EqualityOperator(multiObj[index].renderer.material.color.a, null))
				{
					float num22 = alphaValue / 255f;
					Color color15 = multiObj[index].renderer.material.color;
					color15.a = num22;
					multiObj[index].renderer.material.color = color15;
				}
			}
			else
			{
				for (int i = 0; i < multiObj.Length; i++)
				{
					float num25 = redValue / 255f;
					Color color17 = multiObj[i].renderer.material.color;
					color17.r = num25;
					multiObj[i].renderer.material.color = color17;
					float num28 = greenValue / 255f;
					Color color19 = multiObj[i].renderer.material.color;
					color19.g = num28;
					multiObj[i].renderer.material.color = color19;
					float num31 = blueValue / 255f;
					Color color21 = multiObj[i].renderer.material.color;
					color21.b = num31;
					multiObj[i].renderer.material.color = color21;
					if (!RuntimeServices.EqualityOperator(multiObj[i].renderer.material.color.a, null))
					{
						float num34 = alphaValue / 255f;
						Color color23 = multiObj[i].renderer.material.color;
						color23.a = num34;
						multiObj[i].renderer.material.color = color23;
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
			Color color = origin_colValue;
			itemObj.renderer.material.color = color;
		}
		if (multiObj.Length > 0)
		{
			if (bIndexMode)
			{
				Color color2 = origin_colValue_mul[index];
				multiObj[index].renderer.material.color = color2;
			}
			else
			{
				for (int i = 0; i < multiObj.Length; i++)
				{
					Color32 color3 = origin_colValue_mul[i];
					multiObj[i].renderer.material.color = color3;
				}
			}
		}
	}
	
	public virtual void SetIndex(int input)
	{
		index = input;
	}
	
	public virtual void Main()
	{
	}
	
}
