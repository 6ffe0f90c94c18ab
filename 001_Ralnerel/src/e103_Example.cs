/*
 * One selectable answer button. Selecting it marks it selected, activates the correct or wrong
 * object per Answer, and pushes BtnObj back by ClickDistance on z and then returns it, each move
 * taking half of SelectDelayTime.
 */
using UnityEngine;

public class e103_Example : MonoBehaviour 
{
	public enum AnswerType
	{
		Correct,
		Wrong,
	}
	public GameObject CS_Correct;
	public GameObject CS_wrong;
	public GameObject BtnObj;
	public GameObject ExampleImg;
	public bool isSelected = false;
	public AnswerType Answer = AnswerType.Wrong;
	public float ClickDistance = 0.2f;
	public float SelectDelayTime = 0.5f;

	
	void Start () {
	
	}
	void OnEnable()
	{
		// Re-enabling resets the selection so the button can be chosen again.
		isSelected = false;
	}
	public void SelectExample()
	{
		isSelected=true;
		switch(Answer)
		{
		case AnswerType.Correct:
			CS_Correct.SetActive(true);
			break;
		case AnswerType.Wrong:
			CS_wrong.SetActive(true);
			break;
		}
		// Moves by -ClickDistance; SelectComplete adds the same amount back, so the net offset is
		// zero.
		iTween.MoveAdd(BtnObj , iTween.Hash("z" , -ClickDistance , "time" , SelectDelayTime* 0.5f  ,  "oncomplete", "SelectComplete", "oncompletetarget" , gameObject));
	}
	void SelectComplete()
	{
		iTween.MoveAdd(BtnObj , iTween.Hash("z" , ClickDistance , "time" , SelectDelayTime* 0.5f ));
	}
	public GameObject GetImgObj()
	{
		return ExampleImg;
	}
	public bool GetIsSelected()
	{
		return isSelected;
	}
}
