/*
 * Tracks one shell's open state and the food card it holds. ActionAnimation switches between open
 * and closed, plays the matching animation object, and scales the card to its base size or to
 * zero. TouchEffect shows the highlight only on closed shells.
 */
using System;
using UnityEngine;

public class Shell_lv1_Review_3rd_C1 : MonoBehaviour
{
	public int myID; 
	public Transform myCardPosition;
	public GameObject myFoodCard;
	public GameObject myEffect; 
	public GameObject[] myAnimaiton;
	
	private bool isOpen;
	private bool isSuccess;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public virtual void SetMyFoodCard(GameObject go)
	{
		myFoodCard = go;
	}
	
	public virtual void SetMyFoodCardPosition()
	{
		// Must follow SetMyFoodCard; SetBaseScale then records the card's size and hides it inside
		// the closed shell.
		myFoodCard.transform.position = myCardPosition.position;
		myFoodCard.SendMessage("SetBaseScale");
	}
	
	public virtual bool GetIsOpend()
	{
		return isOpen;
	}
	
	public virtual void SetFalseIsOpend()
	{
		isOpen = false;
		TouchEffect("disable");
	}
	
	public virtual void SetTrueIsOpend()
	{
		isOpen = true;
		TouchEffect("enable");
	}	
	
	public virtual String GetFoodCardName()
	{
		return myFoodCard.name.ToString();
	}
	
	public virtual GameObject GetFoodCard()
	{
		return myFoodCard;
	}
	
	public virtual void ActionAnimation()
	{
		if(isOpen)
		{
			// Element 1 plays when closing and element 0 when opening; isOpen is flipped before it
			// is sent, so the card scales to the new state.
			myAnimaiton[1].SetActive(true);
			isOpen = false;
			myFoodCard.SendMessage("ScaleInShell", isOpen);
		}
		else
		{
			myAnimaiton[0].SetActive(true);
			isOpen = true;
			myFoodCard.SendMessage("ScaleInShell", isOpen);
		}
	}
	
	public virtual void ActionFailDialog()
	{
		myFoodCard.SendMessage("ActionFailDialog");	
	}
	
	public virtual void TouchEffect(String s)
	{
		String go = s;
		
		if(go == ("enable"))
		{
			if(GetIsOpend() == false)
			{
				myEffect.SetActive(true);
			}
		}
		else if(go == ("disable"))
		{
			myEffect.SetActive(false);
		}
	}
}
