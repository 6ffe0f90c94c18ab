/*
 * Turns the choice, success and fail effect objects on and off in response to messages by name.
 * Each pair of methods toggles one effect.
 */
using UnityEngine;

public class effActionManager_quiz_e101 : MonoBehaviour {
	public GameObject choiceEff;
	public GameObject successEff;
	public GameObject failEff;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Named ActionStart so that a SendMessage("ActionStart") shows the choice effect.
	/// </summary>
	void ActionStart(){
		choiceEff.SetActive (true);
	}
	
	void ActionStop(){
		choiceEff.SetActive (false);
	}
	void FailStart(){
		failEff.SetActive(true);
	}
	
	void FailStop(){
		failEff.SetActive(false);
	}
	
	void SuccessStart(){
		successEff.SetActive(true);
	}
	
	void SuccessStop(){
		successEff.SetActive(false);
	}
}
