/*
 * After delayTime, ActionStart paints itemObj, and either every object in multiObj or only
 * multiObj[index] when bIndexMode is set, with the colour given by the 0-255 channel fields.
 * SetIndex chooses which multiObj entry index mode paints.
 */
using UnityEngine;
using System.Collections;

public class changeRGB : MonoBehaviour
{
	/// <summary>
	/// 독립된 게임 오브젝트 Change Red Green Blue
	/// </summary>
	public GameObject itemObj;

	/// <summary>
	/// 독립된 아이템 Change Red Green Blue
	/// </summary>
	public GameObject[] multiObj;
	
	public float delayTime;
	
	public float redValue;
	public float greenValue;
	public float blueValue;
	/// <summary>
	/// Channels are divided by 255 to map 0-255 onto the 0-1 range Color uses. For example,
	/// redValue 128 gives about 0.502, and the default alpha of 255 gives 1.
	/// </summary>
	public float alphaValue = 255f;
	
	public bool bIndexMode;
	
	private int index;
	
	public virtual void Start (){
		
	}
	
	public virtual void Update (){
		
	}
	
	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		if (itemObj != (null))
		{
			// Color is a struct, so each channel is changed on a copy that must be assigned back
			// to the material for the change to show.
			Color itemColor = itemObj.renderer.material.color;
			itemColor.r = redValue / 255;
			itemObj.renderer.material.color = itemColor;
			itemColor = itemObj.renderer.material.color;
			itemColor.g = greenValue / 255;
			itemObj.renderer.material.color = itemColor;
			itemColor = itemObj.renderer.material.color;
			itemColor.b = blueValue / 255;
			itemObj.renderer.material.color = itemColor;
			// Alpha is a float, so comparing it with null gives false, and the alpha value is
			// always written.
			if (!(itemObj.renderer.material.color.a == null))
			{
				itemColor = itemObj.renderer.material.color;
				itemColor.a = alphaValue / 255;
				itemObj.renderer.material.color = itemColor;
			}
		}
		// multiObj must be assigned; an empty array skips this whole part.
		if (multiObj.Length > 0)
		{
			if (bIndexMode)
			{
				// index is 0 until SetIndex is called and must lie within multiObj.
				Color indexColor = multiObj[index].renderer.material.color;
				indexColor.r = redValue / 255;
				multiObj[index].renderer.material.color = indexColor;
				indexColor = multiObj[index].renderer.material.color;
				indexColor.g = greenValue / 255;
				multiObj[index].renderer.material.color = indexColor;
				indexColor = multiObj[index].renderer.material.color;
				indexColor.b = blueValue / 255;
				multiObj[index].renderer.material.color = indexColor;
				if (!(multiObj[index].renderer.material.color.a == null))
				{
					indexColor = multiObj[index].renderer.material.color;
					indexColor.a = alphaValue / 255;
					multiObj[index].renderer.material.color = indexColor;
				}
			}
			else
			{
				int i= 0;
				while (i < multiObj.Length)
				{
					Color multiColor = multiObj[i].renderer.material.color;
					multiColor.r = redValue / 255;
					multiObj[i].renderer.material.color = multiColor;
					multiColor = multiObj[i].renderer.material.color;
					multiColor.g = greenValue / 255;
					multiObj[i].renderer.material.color = multiColor;
					multiColor = multiObj[i].renderer.material.color;
					multiColor.b = blueValue / 255;
					multiObj[i].renderer.material.color = multiColor;
					if (!(multiObj[i].renderer.material.color.a == null))
					{
						multiColor = multiObj[i].renderer.material.color;
						multiColor.a = alphaValue / 255;
						multiObj[i].renderer.material.color = multiColor;
					}
					i++;
				}
			}
		}
	}
	
	/// <summary>
	/// The new index only affects the next ActionStart, and only in index mode.
	/// </summary>
	public virtual void SetIndex ( int  input  ){
		index = input;
	}
	
}
