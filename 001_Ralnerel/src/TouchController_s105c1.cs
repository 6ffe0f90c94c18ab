/*
 * Runs an egg-counting game: a release on one of five egg targets reveals that egg, then a timed
 * sequence shows the next number effect and number dialog in tap order, not egg order. isLock
 * blocks all input while a sequence plays, and the guide hand comes back after each count until
 * the fifth egg brings up the completion dialog.
 */
using UnityEngine;
using System.Collections;

public class TouchController_s105c1 : myTouchController
{	
	//egg
	public GameObject[] Eff_EggEnables;
	//num
	public GameObject[] Eff_Numbers;
	// dialog
	public GameObject[] Dialog_Numbers;

	public GameObject GuideHand;

	public AudioSource snd_preTouch;
	public AudioSource snd_touch;

	/// <summary>
	/// One flag per egg, so a second tap on the same egg is ignored; the index is the egg number
	/// minus one.
	/// </summary>
	private bool[] isTouched;
	private bool isLock;
	public GameObject Dialog_complete;
	
	/// <summary>
	/// Counts distinct eggs tapped and picks which number shows, so the third egg tapped shows the
	/// third number whichever egg it was.
	/// </summary>
	int eggSelectCount;
	private void Start()
	{
		isTouched = new bool[5];
		for(int i = 0; i < 5; i++)
		{
			isTouched[i] = false;
		}
		isLock = false;
		StartCoroutine(startEffHand(0.5f));
	}
	
	IEnumerator startEffHand(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		GuideHand.SetActive(true);
	}
	
	/// <summary>
	/// Any valid release hides the guide hand, and it only returns when afterAction finishes.
	/// </summary>
	public override void touchRelease(GameObject touchTarget)
	{	
		if(touchTarget != null && !isLock)
		{
			if(GuideHand.activeSelf)
			{
				GuideHand.SetActive(false);
			}
			switch(touchTarget.name)
			{
			case "guide_egg_001":
				if(!isTouched[0])
				{
					eggActivator(1);
				}
				break;
			case "guide_egg_002":
				if(!isTouched[1])
				{
					eggActivator(2);
				}				
				break;
			case "guide_egg_003":
				if(!isTouched[2])
				{
					eggActivator(3);
				}				
				break;
			case "guide_egg_004":
				if(!isTouched[3])
				{
					eggActivator(4);
				}				
				break;
			case "guide_egg_005":
				if(!isTouched[4])
				{
					eggActivator(5);
				}				
				break;
			}			
		}
	}
	
	/// <summary>
	/// index is 1-based to match the target name suffix; for example, guide_egg_003 gives 3 and
	/// marks isTouched[2].
	/// </summary>
	void eggActivator(int index)
	{
		isTouched[index-1] = true;
		eggSelectCount++;
		snd_preTouch.Play();
		Eff_EggEnables[index-1].SetActive(true);
		StartCoroutine(afterAction(Eff_Numbers[eggSelectCount-1]));
	}
	
	IEnumerator afterAction(GameObject number)
	{
		// Input stays locked for the whole 2.8-second reveal, so a new tap cannot move
		// eggSelectCount mid-sequence.
		isLock = true;
		yield return new WaitForSeconds(0.5f);
		snd_touch.Play();
		Eff_Numbers[eggSelectCount-1].SetActive(true);
		yield return new WaitForSeconds(0.8f);
		Dialog_Numbers[eggSelectCount-1].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		number.SetActive(false);
		isLock = false;
		// After the fifth count the guide hand stays hidden and only the completion dialog
		// follows.
		if(eggSelectCount >= 5)
		{
			yield return new WaitForSeconds(0.5f);
			Dialog_complete.SetActive(true);
		}else
		{
			GuideHand.SetActive(true);
		}		
	}
}
