/*
 * Runs the five-question quiz. For each question it shows the stars, places the correct card and
 * one random distractor, and plays a question dialog. It then judges card clicks and plays success
 * or failure dialogs, sounds and effects. The shared counter iter is both the current question
 * index and the ID of the correct card. It rises by one on each success, wrong pick or timeout, so
 * the next question always moves on. GameController_quiz111 holds the touch flag and
 * TimeManager_quiz111 drives the countdown.
 */
using UnityEngine;
using System;

public class QuestionManager_quiz111 : MonoBehaviour {
	public GameController_quiz111 gc;
	public TimeManager_quiz111 tm;
	public HeartIconManager_quiz111 heartMng;
	
	public Star_quiz111[] stars;
	public Card_quiz111[] cards;
	
	public Transform[] cardActivePos;
	public Transform[] successCardMoveLeftPos;
	public Transform[] successCardMoveRightPos;

    int good;
    int bad;

    public dialogArray_quiz111[] questionDialog;
    public touchDialogArray_quiz111[] touchDialog;

	public GameObject[] successDialog;
	public GameObject goodAnswerDialog;
	public GameObject[] nextDialog;
	public GameObject[] failDialog;
	public GameObject endDialog;
	public GameObject timeOverFailDialog;
	public GameObject[] successEffect;

	public GameObject questionStartSound;
	public GameObject questionEndSound;
	public GameObject successSound;
	public GameObject failSound;
	public GameObject endSound;

	/// <summary>
	/// Element 0 is always the correct card and element 1 the distractor; StartZoomCard and
	/// StopZoomCard act on both.
	/// </summary>
	GameObject[] ActiveCard = new GameObject[2];
	GameObject SelectedCard;

	/// <summary>
	/// Starts at 0 and is raised once per answered question. After a result has been handled it
	/// equals the number of questions done, so code that needs the question just answered uses iter
	/// - 1.
	/// </summary>
	int iter;
	int questionIter;

	/// <summary>
	/// Also the range for the distractor pick in ShowCard.
	/// </summary>
	int TOTALQUESTIONNUMBER = 5;

	/// <summary>
	/// Mirrors the flag in TimeManager. Once the question has been replayed it is true, and
	/// StartZoomCard no longer starts the pulse.
	/// </summary>
	bool attentionTimer;

	/// <summary>
	/// Chosen as 0 or 1 when the first question dialog plays. It is reused for the replay and the
	/// answer dialogs, so all of them use the same variant.
	/// </summary>
	int questionType;

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Init(){
		iter = 0;
		questionIter = 0;
		attentionTimer = false;
	}

	public void ActionQuestion(){
		// questionIter counts questions started and is saved to PlayerPrefs each time. It is
		// separate from iter, which counts questions answered.
		PlayerPrefs.SetInt ("TotalQuestionCount_quiz111", questionIter += 1);
		print ("====questionIter = "+questionIter);
		gc.DisableTouch ();
		tm.RefillTimeBar ();
		ShowStar (iter);
		ShowCard (iter);
		PlayDialog ("FirstQuestion");
		questionStartSound.SetActive (true);
	}

	public void ReActionQuestion(){
		PlayDialog ("SecondQuestion");
	}

	public void ShowStar(int i){
		foreach(Star_quiz111 st in stars){
			if(st.GetID() <= i){
				st.MoveToActivePos();
			}
		}
	}

	/// <summary>
	/// good is 0 or 1 and bad is the other slot. The loop draws from 0 to 4 until the result
	/// differs from i. For example, with i = 2 and good = 1, the card with ID 2 goes to
	/// cardActivePos[1] and cards[r] goes to cardActivePos[0].
	/// </summary>
	public void ShowCard(int i){
		bool b = false;
		good = UnityEngine.Random.Range(0, 2);
		bad = 1 - good;
		int r = 0;
		while (b==false) {
			r = UnityEngine.Random.Range (0, TOTALQUESTIONNUMBER);
			if (r != i) {
				b = true;
			}
		}
		
		foreach (Card_quiz111 c in cards) {
			if(c.GetID() == i){
				c.MoveToActivePos(cardActivePos[good]);
				ActiveCard[0] = c.gameObject;
			}
		}
		cards [r].MoveToActivePos (cardActivePos [bad]);
		ActiveCard [1] = cards [r].gameObject;
	}

	public void StartZoomCard(){
		// Skipped after the timer has replayed the question, so the cards do not start pulsing
		// then.
		if(!attentionTimer){
			ActiveCard [0].SendMessage ("ScaleUp");
			ActiveCard [1].SendMessage ("ScaleUp");
		}
	}

	public void StopZoomCard(){
		ActiveCard [0].SendMessage ("ScaleNormalFix");
		ActiveCard [1].SendMessage ("ScaleNormalFix");
	}

	public void PlayDialog(string s){
		// Any other string does nothing. The "SecondQuestion" case reuses questionType, so the
		// replay matches the first wording.
		switch (s.ToString ()) {
		case "FirstQuestion":
			questionType = UnityEngine.Random.Range (0, 2);
			questionDialog[iter].dialogData[questionType].SetActive (true);
			break;
		case "SecondQuestion":
			questionDialog[iter].dialogData[questionType].SetActive (true);
			break;
		}
	}

	void SuccessDialog(){
		successDialog [UnityEngine.Random.Range (0, successDialog.Length)].SetActive (true);
	}

	void FailDialog(){
		failDialog [UnityEngine.Random.Range (0, failDialog.Length)].SetActive (true);
	}

	void AttentionDialog(){
		// Runs 1.5s after a wrong pick, when iter has already been raised, so iter - 1 is the
		// question just failed.
		touchDialog[iter - 1].dialogData[questionType].SetActive(true);
		AutoSuccessCard ();
	}

    public void SuccessEffect(){
        GameObject effect;
        // The effect is spawned from the template on the correct card's side, because good is the
        // correct card's slot.
        effect = (GameObject)Instantiate(successEffect[good].gameObject, successEffect[good].transform.position, successEffect[good].transform.rotation);
        effect.SetActive(true);
    }
	
	public void TimeOverFail(){
		// A timeout also uses up the question, so NextQuestion will eventually reach the end
		// dialog.
		iter++;
		timeOverFailDialog.SetActive (true);
	}


	/// <summary>
	/// After a wrong pick, a fail dialog plays. After 1.5s, AttentionDialog plays the correct
	/// answer and AutoSuccessCard marks the right card.
	/// </summary>
	public void SelectedFail(){
		failDialog [UnityEngine.Random.Range (0, failDialog.Length)].SetActive (true);
		Invoke ("AttentionDialog", 1.5f);
	}

	public void NextQuestion(){
		// iter reaches 5 after the fifth answered question, and from then on the end dialog is
		// shown instead of a next dialog.
		if(iter < TOTALQUESTIONNUMBER){
			nextDialog [UnityEngine.Random.Range (0, nextDialog.Length)].SetActive (true);
		} else {
			endDialog.SetActive (true);
		}
	}

	/// <summary>
	/// Moves the first iter stars toward the correct card: to the left targets when it is in slot
	/// 0, and to the right targets when it is in slot 1.
	/// </summary>
	public void SuccessMoveStar(){
		int i = 0;
		for(i = 0; i < iter; i++){
			switch(good){
			case 0:
				stars[i].SendMessage("MoveToActivePos", successCardMoveLeftPos[i]);
				break;
			case 1:
				stars[i].SendMessage("MoveToActivePos", successCardMoveRightPos[i]);
				break;
			}
		}
	}

	public void SelecedCard(GameObject go){
		// Touch is turned off at once, so a second click during the tweens and dialogs is dropped.
		if(!gc.GetTouchState()) return;

		gc.DisableTouch ();
		SelectedCard = go;
		tm.DontStartTimerSet ();
		StopZoomCard ();
		if(iter == go.GetComponent<Card_quiz111>().GetID()){
			print ("===== success =====");
			SelectedCard.SendMessage ("ScaleUpFix");
			// The post-increment passes the current question's ID to the heart manager and then
			// moves iter on. The iter - 1 just below therefore still names the question answered.
			heartMng.AddHeartIcon(iter++);
			SelectedCard.SendMessage ("ShowCheckUI", true);
			tm.StopTimer();

			touchDialog[iter-1].dialogData[questionType].SetActive(true);
            
			successSound.SetActive(true);
			SuccessMoveStar();
			SuccessDialog();
            SuccessEffect();

		}else {
			print ("===== fail =====");
			iter++;
			
			tm.StopTimer();
			failSound.SetActive(true);
			// Plays the dialog for the number on the wrong card, using that card's ID, not the
			// correct one.
			TouchNumberSoundPlay(go);
			SelectedCard.SendMessage("ShakeActionStart", SendMessageOptions.DontRequireReceiver);
			gc.SelectedFail();
		}
	}

	void TouchNumberSoundPlay(GameObject go){
		int i = go.GetComponent<Card_quiz111>().GetID();
		touchDialog[i].dialogData[questionType].SetActive(true);
	}

	/// <summary>
	/// Marks the card whose ID is the question just failed, iter - 1, as if it had been chosen, and
	/// then plays the same success feedback as a correct pick.
	/// </summary>
	void AutoSuccessCard(){
		foreach (Card_quiz111 c in cards) {
			if(iter-1 == c.GetID()){
				c.ShowCheckUI(true);
				c.ScaleUpFix();
			}
		}
		successSound.SetActive (true);
		SuccessMoveStar();
        SuccessEffect();

		goodAnswerDialog.SetActive (true);
	}

	public void PlayGoodAnswerNumber(){
		touchDialog[iter-1].dialogData[questionType].SetActive(true);
	}

	public void SetAttentionTimer(bool b){
		attentionTimer = b;
	}

	/// <summary>
	/// Stops the pulse, sends every card home and returns the first iter stars to their card base
	/// positions. NextQuestion runs 1s later.
	/// </summary>
	void ReSet(){
		questionEndSound.SetActive(true);

		StopZoomCard ();
		foreach (Card_quiz111 c in cards) {
			c.MoveToBasePos ();
		}

		int i = 0;
		for(i = 0; i < iter; i++){
			stars[i].MoveToCardBasePos();
		}
		
		Invoke ("NextQuestion", 1f);
	}
}
