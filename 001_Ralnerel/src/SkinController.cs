/*
 * Base skin that shows or hides a bottom image with a slide-in and tints the background per tab;
 * subclasses override these virtual methods.
 */
using UnityEngine;

public class SkinController : MonoBehaviour {

	public GameObject bottomImg;

	public UISprite bg;

	public virtual void HideBotImg()
	{
		bottomImg.SetActive(false);
	}

	public virtual void ShowBotImg()
	{
		if(bottomImg.activeSelf == false)
		{
			bottomImg.SetActive(true);
			// MoveFrom starts the image one own-height below its current spot and raises it back
			// over 1.5 seconds.
			iTween.MoveFrom(bottomImg,iTween.Hash(					
				"y",bottomImg.transform.localPosition.y - bottomImg.GetComponent<UIWidget>().localSize.y,
				"time",1.50f,
				"easetype",iTween.EaseType.easeOutQuad,
				"islocal",true
				));
		}

	}

	public virtual void ChangeBgColor(int tapIndex)
	{
		bg.color = OBBEVOColor.arrLevelBox[tapIndex];
	}
}
