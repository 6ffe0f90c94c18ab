/*
 * Acts as the scene-level front for the quiz. It picks a random background at start and passes
 * question and failure calls on to QuestionManager. It also owns the touch-enable flag, which is
 * stored as the active state of a GameObject.
 */
using UnityEngine;

public class GameController_quiz111 : MonoBehaviour {
	public TimeManager_quiz111 timeMng;
	public QuestionManager_quiz111 questionMng;
	public HeartIconManager_quiz111 heartMng;

	/// <summary>
	/// The active state of this object is the flag itself: GetTouchState reads it, and
	/// QuestionManager ignores card clicks while it is inactive.
	/// </summary>
	public GameObject isTouchEnable;

	public GameObject bigNumberCharacter;
	public GameObject smallNumberCharacter;

	public GameObject[] backGround;

	int correctAnswer;
	// Use this for initialization
	void Start () {
		// Random.Range with int arguments excludes the upper bound, so any background element can
		// be chosen and the index stays in range.
		backGround[Random.Range(0, backGround.Length)].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActionQuestion(){
		questionMng.ActionQuestion ();
	}

	public void ReActionQuestion(){
		questionMng.ReActionQuestion ();
	}

	/// <summary>
	/// Touch is turned off before the failure is handled, so no second card can be picked while the
	/// failure dialogs play.
	/// </summary>
	public void SelectedFail(){
		isTouchEnable.SetActive (false);
		questionMng.SelectedFail ();
	}

	public void TimeOverFail(){
		isTouchEnable.SetActive (false);
		questionMng.TimeOverFail ();
	}

	public void EnalbeTouch(){
		isTouchEnable.SetActive (true);
	}

	public void DisableTouch(){
		isTouchEnable.SetActive (false);
	}

	public bool GetTouchState(){
		return isTouchEnable.activeSelf;
	}
}
