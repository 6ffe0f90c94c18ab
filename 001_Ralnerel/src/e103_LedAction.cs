/*
 * Restarts an LED animator state from its beginning, using the green-named state for correct
 * answers and the red-named one for wrong ones.
 */
using UnityEngine;

public class e103_LedAction : MonoBehaviour
{
	public GameObject LedObj;
	public string strCorrectAction = "quiz_sreen_led_green";
	public string strWrongAction = "quiz_sreen_led_red";
	void Start () {
	
	}
	public void CorrectAction()
	{
		// Time 0 restarts the state even if it is already playing.
		LedObj.GetComponent<Animator>().Play(strCorrectAction,-1 , 0);
	}
	public void WrongAction()
	{
		LedObj.GetComponent<Animator>().Play(strWrongAction,-1 , 0);
	}
}
