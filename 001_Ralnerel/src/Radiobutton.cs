/*
 * Keeps exactly one button of SelectButtonArray active. A tap is matched to its index by
 * reference, the owner's callback gets that index with isLock false, and the selection is redrawn.
 * SelectRadioButton only redraws and never calls back, and an index outside the array leaves every
 * button inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class Radiobutton : MonoBehaviour
{
	public delegate void OnClickCallback(int nIndex, bool isLock);
	
	public OnClickCallback CallBackSelectButton;
	public GameObject[] SelectButtonArray;
	public GameObject[] spriteLockArray;
	private List<bool>lockArray = new List<bool>();
	
	public void OnClickRadioButton(GameObject obj)
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		for(int i = 0 ; i < SelectButtonArray.Length ; i++)
		{
			if(obj.Equals(SelectButtonArray[i]))
			{
				if(CallBackSelectButton != null)
					CallBackSelectButton(i, false);
				
				SelectRadioButton(i);
			}
		}
	}
	
	public void SelectRadioButton(int nIndex)
	{
		for(int i = 0 ; i < SelectButtonArray.Length ; i++)
		{
			if(nIndex == i)
			{
				SelectButtonArray[i].SetActive(true);
			}
			else
			{
				SelectButtonArray[i].SetActive(false);
			}
		}
	}
	
	public void LockButton(int nIndex, bool isLock)
	{
		
	}
	
	public void SetButtonActive(int nIndex, bool isShow)
	{
		if(spriteLockArray.Length <= 0)
			return;
		
		spriteLockArray[nIndex].transform.parent.gameObject.SetActive(isShow);
		
		// spriteLockArray is indexed up to SelectButtonArray.Length, so it must hold at least as
		// many entries; the UIGrid on this object then lays out the active ones.
		for(int i = 0 ; i < SelectButtonArray.Length ; i++)
		{
			spriteLockArray[i].transform.parent.gameObject.transform.position = this.transform.position;
		}
		
		GetComponent<UIGrid>().Reposition();
	}
}
