/*
 * Shows one panel from objArray, picked by a 1-based number, and ignores close requests until one
 * second after opening.
 */
using UnityEngine;

public class PopupCommingSoon : PopupComponent
{
	public GameObject[] objArray;

	private int nIndex = 0;

	private bool isTouch = false;

	public override void ShowPopup ()
	{
		isTouch = false;
		base.ShowPopup ();

		PopupAnimationController.PageAnimation(objArray[nIndex],0);

		ObbevoSoundPlayer.PlaySoundEff("15_recom_app_icon");

		Invoke("DelayTouch", 1f);
	}
	
	public override void HidePopup ()
	{

	}
	
	public override void ClosePopup ()
	{
		// Until DelayTouch sets isTouch, a close request does nothing.
		if(isTouch){
		base.ClosePopup();			
			ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}
	}

	private void DelayTouch()
	{
		isTouch = true;
	}
	
	public void SetObj(int index)
	{
		for(int i = 0; i < objArray.Length; i++)
		{
			// index is 1-based. SetObj(2) activates objArray[1] and stores 1. An out-of-range
			// index deactivates every panel and leaves nIndex unchanged.
			if(i == index - 1)
			{
				objArray[i].SetActive(true);
				nIndex = i;
			}
			else
			{
				objArray[i].SetActive(false);
			}
		}
	}

	private void Start ()
	{
	}
}
