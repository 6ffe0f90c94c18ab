/*
 * Reacts to a correct or wrong answer. If the matching CS object is assigned, it is activated
 * instead; otherwise the Animator's StateType float is set (10 or 5 by default) and StateName is
 * played from NormalTime.
 */
using UnityEngine;

public class e103_PlayerAction : MonoBehaviour 
{
	public string StateName = "Action";
	public string StateType = "ActionType";
	public float NormalTime = 0;
	public float CorrectActionType = 10;
	public float WrongActionType = 5;
	public GameObject CS_Correct;
	public GameObject CS_Wrong;
	
	void Start () 
	{
		
	}
	public void CorrectAction()
	{
		if(CS_Correct!= null)
		{
			CS_Correct.SetActive(true);
		}
		else
		{
			GetComponent<Animator>().SetFloat(StateType , CorrectActionType);
			GetComponent<Animator>().Play(StateName , -1 , NormalTime);
		}
	}
	public void WrongAction()
	{
		if(CS_Wrong!= null)
		{
			CS_Wrong.SetActive(true);
		}
		else
		{
			GetComponent<Animator>().SetFloat(StateType , WrongActionType);
			GetComponent<Animator>().Play(StateName , -1 , NormalTime);
		}
	}
}
