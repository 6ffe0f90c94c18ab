/*
 * Runs a timed quiz over the question order that EngQuiz_Pool builds. Start builds the pool and
 * calls resetQuiz, which takes question GameCount and shows the start, next-group or last-group
 * dialog for group heads. For other questions it goes straight into Scheduler_StartQuestion, which
 * lays out the answer buttons through SetResource, then Scheduler_StartQuiz slides the panel in,
 * starts the countdown and enables touch. A touch on an object named "Currect" scores correct, any
 * other hit or a timeout scores wrong, and each result stops the timer, saves and hides the panel.
 * EndQuiz advances GameCount and calls resetQuiz, which saves per-category medal counts once every
 * question has run.
 */
using UnityEngine;
using System.Collections;

public class EngQuiz_MainController : MonoBehaviour {

	public Camera Cam_MainStage;
	public Camera Cam_UI;
	public Transform Pos_CamZoomIn;
	public Transform Pos_CamZoomOut;

	public GameObject NoiseEff;

	public GameObject Game_Viewer;

	//******************************************	
	public EngQuiz_Pool Quiz_Pool;
	private EngQuiz_Question currentQuiz;
	/// <summary>
	/// Index of the next question in Quiz_Pool.Question_Pool; when it reaches MaxGameCount,
	/// resetQuiz shows the end dialog instead of another question.
	/// </summary>
	private int GameCount = 0;
	/// <summary>
	/// Start overwrites this with the pool length, so the 8 only holds until then.
	/// </summary>
	private int MaxGameCount = 8;

	/// <summary>
	/// Set by Currect and InCurrect; ReactionSelect reads it to choose between correct and
	/// incorrect reactions.
	/// </summary>
	private bool isCurrect;

	public GameObject Dialog_StartQuestion;
	public GameObject Dialog_NextQuestion;
	public GameObject Dialog_LastQuestion;
	public GameObject Dialog_End;

	//******************************************	
	public GameObject UI_Panal;
	public Transform Pos_Panal_Spawn;
	public Transform Pos_Panal_Hide;
	/// <summary>
	/// Answer slots used as indexes 0, 1 and 2; slot 1 is the one hidden in two-button layouts, and
	/// each button is parented under a slot and zeroed to its position.
	/// </summary>
	public GameObject[] Pos_Button;
	/// <summary>
	/// Rebuilt by SetResource for every question with at most three entries in slot order; EndQuiz
	/// nulls each entry after returning the button to the panel.
	/// </summary>
	public GameObject[] Obj_SelectedButton;

	/// <summary>
	/// Starts as the question's AnswerIndex and is passed to ResultMgr; for BlinkFill with more
	/// than three buttons it is rewritten to the slot index that the correct button lands in after
	/// shuffling.
	/// </summary>
	private int currectAnswerIndex;
	/// <summary>
	/// Gates Update: true only from the end of Scheduler_StartQuiz until a touch or timeout, so
	/// each question accepts one answer.
	/// </summary>
	private bool isTouchEnable;

	//******************************************	
	// QuestionGroup Controller
	private int groupCounting;

	//******************************************	
	public EngQuiz_ResultManager ResultMgr;

	//******************************************	
	// TimerController
	public GameObject[] Obj_DigitNumbers;
	/// <summary>
	/// Number of one-second countdown ticks; see Scheduler_Timer for the timing.
	/// </summary>
	public int waitMaxTime;
	/// <summary>
	/// Handed to InCurrect on timeout in place of a touched button.
	/// </summary>
	public GameObject Obj_TimeOverMark;

	/// <summary>
	/// Cleared at the start of each question so Scheduler_StartQuiz slides the panel in once per
	/// question.
	/// </summary>
	private bool isPopUI;

	//******************************************	
	// Animator
	public Vector3 BulkScale_buttons;
	public Vector3 originScale_buttons;

	//******************************************	
	// SoundController
	public AudioSource Snd_Currect;
	public AudioSource Snd_InCurrect;
	public AudioSource Snd_ButtonClick;
	public AudioSource Snd_SwapQuiz;
	public AudioSource Snd_UIPop;
	public AudioSource Snd_BulkAction;
	public AudioSource Snd_TimeCount;


	//******************************************	
	//******************************************	
	// MedalController

	public GameObject Eff_Appear;

	/// <summary>
	/// MedalIndexs[i] holds category i's medal index and QuizCurrect[i] counts the correct answers
	/// for it; both are indexed like Quiz_Pool.Categorys after its shuffle.
	/// </summary>
	public int [] MedalIndexs;
	public int [] QuizCurrect;

	void Start(){
		Quiz_Pool.CreatePool();
		MaxGameCount = Quiz_Pool.Question_Pool.Length;
		ResultMgr.MaxGameCount = MaxGameCount;
		// resetQuiz runs before the two arrays below are allocated; with a non-empty pool it only
		// starts the first question, so they exist before any answer is counted.
		resetQuiz();

		QuizCurrect = new int[Quiz_Pool.Categorys.Length];
		MedalIndexs = new int[Quiz_Pool.Categorys.Length];

		for(int i=0; i<MedalIndexs.Length;i++){
			MedalIndexs[i] = Quiz_Pool.Categorys[i].MedalIndex;
		}
	}

	/// <summary>
	/// Example with GroupCount 3: the first question sets groupCounting to 1; a later head question
	/// finds 2 &gt; 1, shows NextQuestion and raises it to 2; every head after that shows
	/// LastQuestion. Non-head questions start at once in either branch.
	/// </summary>
	private void resetQuiz(){
		// Hides the finished question's main resource before the next one is taken.
		if(currentQuiz != null){
			currentQuiz.EndQuestion();
			currentQuiz = null;
		}

		Debug.Log("aiuweophjrifopawjieopfjawiepof : " + GameCount);
		if(GameCount == MaxGameCount){
			// Saves the correct-answer count of each category under its medal index.
			Dialog_End.SetActive(true);
			for(int i=0; i<MedalIndexs.Length; i++){
				EngQuizResultCon.SaveMedalInfo(MedalIndexs[i], QuizCurrect[i]);
			}
		}else{
			currentQuiz = Quiz_Pool.Question_Pool[GameCount];
			// The first question always opens with the start dialog, head question or not, and
			// counts as the first group.
			if(GameCount == 0){
				Dialog_StartQuestion.SetActive(true);
				groupCounting++;
			}else if(Quiz_Pool.GroupCount -1 > groupCounting){
				if(currentQuiz.isHeadQuestion){
					groupCounting++;
					Dialog_NextQuestion.SetActive(true);
					Snd_SwapQuiz.Play();
				}else{
					StartQuestion();
				}
			}else if(Quiz_Pool.GroupCount -1 <= groupCounting){
				if(currentQuiz.isHeadQuestion){
					Dialog_LastQuestion.SetActive(true);
				}else{
					StartQuestion();
				}
			}
		}
	
	}

	private void StartQuestion(){
		StartCoroutine("Scheduler_StartQuestion");
	}

	/// <summary>
	/// The noise effect stays on while SetResource swaps in the new question's objects, then turns
	/// off 0.5 s later; head questions wait on their own Dialog_GameStart instead of calling
	/// StartQuiz.
	/// </summary>
	private IEnumerator Scheduler_StartQuestion(){

		isPopUI = false;

		NoiseEff.SetActive(true);
		yield return new WaitForSeconds(0.5f);

		SetResource();
		yield return new WaitForSeconds(0.5f);

		NoiseEff.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		if(currentQuiz.isHeadQuestion){
			currentQuiz.Dialog_GameStart.SetActive(true);
		}else{
			StartQuiz();
		}
	}

	/// <summary>
	/// Marks the correct button by naming it "Currect" (the marker touchBegan checks), parents the
	/// chosen buttons into slots and tells ResultMgr which slot is correct. Only the OX,
	/// OwnerSelect and BlinkFill types have a layout branch.
	/// </summary>
	private void SetResource(){
		currentQuiz.SetQAResource();
		currectAnswerIndex = currentQuiz.AnswerIndex;

		// At most three buttons are shown; with two buttons the array has two entries.
		if(currentQuiz.Buttons.Length >= 3){
			Obj_SelectedButton = new GameObject[3];
		}else{
			Obj_SelectedButton = new GameObject[currentQuiz.Buttons.Length];
		}

		// Re-enables every slot, since a previous two-button question may have hidden slot 1.
		for(int i=0; i<Pos_Button.Length; i++){
			Pos_Button[i].transform.parent.gameObject.SetActive(true);
		}

		if(currentQuiz.myType == EngQuiz_Question.Type.OX_Type){
			bool isOcase = false;
			int ox_currect_index = 0;
			// SetQAResource showed one random front object at SelectedIndex; if that object is the
			// answer, button 0 is correct, otherwise button 1. Example: AnswerIndex 1,
			// SelectedIndex 0 gives button 1 as correct.
			if(currectAnswerIndex == currentQuiz.SelectedIndex){
				isOcase = true;
			}
			
			if(isOcase){
				currentQuiz.Buttons[0].name = "Currect";
				ox_currect_index = 0;
			}else{
				currentQuiz.Buttons[1].name = "Currect";
				ox_currect_index = 1;
			}
			
			Obj_SelectedButton[0] = currentQuiz.Buttons[0];
			currentQuiz.Buttons[0].transform.parent = Pos_Button[0].transform;
			currentQuiz.Buttons[0].transform.localPosition = Vector3.zero;
			Obj_SelectedButton[0].SetActive(true);

			Obj_SelectedButton[1] = currentQuiz.Buttons[1];
			// The second button goes to slot 2, and slot 1 is hidden below.
			currentQuiz.Buttons[1].transform.parent = Pos_Button[2].transform;
			currentQuiz.Buttons[1].transform.localPosition = Vector3.zero;
			Obj_SelectedButton[1].SetActive(true);

			ResultMgr.SetButtons(Obj_SelectedButton, ox_currect_index);

			Pos_Button[1].transform.parent.gameObject.SetActive(false);
		}else if(currentQuiz.myType == EngQuiz_Question.Type.Select_type_OwnerSelect){

			for(int i=0; i<currentQuiz.Buttons.Length; i++){
				if(currectAnswerIndex == i){
					currentQuiz.Buttons[i].name = "Currect";
				}
			}

			for(int i=0; i<currentQuiz.Buttons.Length; i++){
				Obj_SelectedButton[i] = currentQuiz.Buttons[i];

				int temp_index = i;
				// Example with two buttons: button 0 goes to slot 0, button 1 goes to slot 2 and
				// slot 1 is hidden.
				if(currentQuiz.Buttons.Length <= 2){
					if(i == currentQuiz.Buttons.Length -1){
						temp_index = 2;
						Pos_Button[1].transform.parent.gameObject.SetActive(false);
					}
				}

				currentQuiz.Buttons[i].transform.parent = Pos_Button[temp_index].transform;
				currentQuiz.Buttons[i].transform.localPosition = Vector3.zero;
				currentQuiz.Buttons[i].SetActive(true);
			}

			ResultMgr.SetButtons(Obj_SelectedButton, currectAnswerIndex);

		}else if(currentQuiz.myType == EngQuiz_Question.Type.Select_type_BlinkFill){

			// Shows the correct button plus two wrong ones drawn at random, in random slot order.
			// Example: five buttons with AnswerIndex 2 give rndArray {0,1,3,4}, shuffled to
			// {3,0,4,1}, so the chosen buttons are 2, 0 and 4 before the slot shuffle.
			if(currentQuiz.Buttons.Length > 3){

				for(int i=0;i<currentQuiz.Buttons.Length; i++){
					if(currentQuiz.AnswerIndex == i){
						currentQuiz.Buttons[i].name = "Currect";
					}
				}

				// Holds the index of every button except the answer.
				int [] rndArray = new int[currentQuiz.Buttons.Length-1];
				int counter = 0;
				for(int i=0; i<currentQuiz.Buttons.Length;i++){
					if(i != currentQuiz.AnswerIndex){
						rndArray[counter] = i;
						counter++;
					}
				}

				for(int i=0; i<rndArray.Length; i++){
					Debug.Log("rndArray[i]: " + rndArray[i]);
				}
				
				RandomIndexSorting(rndArray);
				for(int i=0; i<rndArray.Length; i++){
					Debug.Log("Randomize rndArray[i]: " + rndArray[i]);
				}

				Obj_SelectedButton[0] = currentQuiz.Buttons[currectAnswerIndex];
				// Slots 1 and 2 take the buttons at shuffled positions 1 and 2 of rndArray.
				for(int i=1; i<Obj_SelectedButton.Length; i++){
					Obj_SelectedButton[i] = currentQuiz.Buttons[rndArray[i]];
				}

				//Randomize Button Array
				for(int i=0; i<Obj_SelectedButton.Length; i++){
					// Same in-place shuffle as RandomIndexSorting, applied to the chosen buttons.
					GameObject temp = Obj_SelectedButton[i];
					int rndIndex = Random.Range(i, Obj_SelectedButton.Length);
					Obj_SelectedButton[i] = Obj_SelectedButton[rndIndex];
					Obj_SelectedButton[rndIndex] = temp;
				}

				for(int i=0; i<Obj_SelectedButton.Length; i++){
					//Set Button To Position
					Obj_SelectedButton[i].transform.parent = Pos_Button[i].transform;
					Obj_SelectedButton[i].transform.localPosition = Vector3.zero;
					Obj_SelectedButton[i].SetActive(true);

					// After the shuffle the correct slot is found again by the "Currect" name.
					if(Obj_SelectedButton[i].name.Equals("Currect")){
						currectAnswerIndex = i;
					}
				}
			}else{
				// With three or fewer buttons they keep their order; with two, the last one goes
				// to slot 2.
				for(int i=0; i<currentQuiz.Buttons.Length; i++){
					Obj_SelectedButton[i] = currentQuiz.Buttons[i];
					if(currectAnswerIndex == i){
						Obj_SelectedButton[i].name = "Currect";
					}

					int temp_index = i;
					if(currentQuiz.Buttons.Length <= 2){
						if(i == currentQuiz.Buttons.Length -1){
							temp_index = 2;
						}
					}

					currentQuiz.Buttons[i].transform.parent = Pos_Button[temp_index].transform;
					currentQuiz.Buttons[i].transform.localPosition = Vector3.zero;
					currentQuiz.Buttons[i].SetActive(true);
					
				}
			}

			ResultMgr.SetButtons(Obj_SelectedButton, currectAnswerIndex);
		}
	}
	private void StartQuiz(){
		StartCoroutine("Scheduler_StartQuiz");
	}
	/// <summary>
	/// Waits 0.5 s, slides the panel in if it is not already shown, then waits 0.8 s before
	/// starting the timer and accepting touches.
	/// </summary>
	private IEnumerator Scheduler_StartQuiz(){
		yield return new WaitForSeconds(0.5f);

		if(!isPopUI){
			SpawnUi();
		}
		yield return new WaitForSeconds(0.8f);

		//Start Counting Timer
		timerStart();

		isTouchEnable = true;
		// Shows whichever of the question's two selection dialogs applies.
		if(currentQuiz.isAnotorSelection){
			currentQuiz.mySelection.Dialog_AnothorSelection.SetActive(true);
		}else{
			currentQuiz.mySelection.Dialog_Selection.SetActive(true);
		}

	}

	private void StartChoice(){
	}

	private void ReactionSelect(){
		if(isCurrect){
			int rndIndex = 0;
			if(currentQuiz.Dialog_CurrectReaction.Length >= 1){
				rndIndex = Random.Range(0, currentQuiz.Dialog_CurrectReaction.Length);
				currentQuiz.Dialog_CurrectReaction[rndIndex].SetActive(true);
			}else{
				EndQuiz();
			}
		}else{
			if(currentQuiz.Dialog_InCurrectReaction.Length >= 1){
				if(currentQuiz.myType == EngQuiz_Question.Type.OX_Type){
					currentQuiz.Dialog_InCurrectReaction[currentQuiz.SelectedIndex].SetActive(true);
				}else{

					if(currentQuiz.Dialog_InCurrectReaction.Length == 1){
						currentQuiz.Dialog_InCurrectReaction[0].SetActive(true);
					}else{
						currentQuiz.Dialog_InCurrectReaction[currentQuiz.AnswerIndex].SetActive(true);
					}
				}
				
			}else{
				EndQuiz();
			}
		}
	}

	/// <summary>
	/// Advances to the next question. Each shown button returns under UI_Panal hidden, and renaming
	/// it to "Null" removes the "Currect" marker before resetQuiz lays out the next question.
	/// </summary>
	private void EndQuiz(){
		GameCount++;

		for(int i=0; i < Obj_SelectedButton.Length; i++){
			Obj_SelectedButton[i].transform.parent = UI_Panal.transform;
			Obj_SelectedButton[i].name = "Null";
			Obj_SelectedButton[i].SetActive(false);
			Obj_SelectedButton[i] = null;
		}

		resetQuiz();
	}

	//***********************************************************
	// TouchController
	void Update(){
		// The flag drops as soon as an answer or timeout happens, so later touches are ignored.
		if(!isTouchEnable) return;

		if (Input.touchCount > 0) 
		{
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch touch = Input.GetTouch(i);
				
				if (touch.phase == TouchPhase.Began) 
				{
					// Only the first touch this frame that is in the Began or Ended phase is
					// handled.
					touchBegan(touch.position);
					break;
				}else if (touch.phase == TouchPhase.Ended) 
				{
					touchRelease(touch.position);
					break;
				}
			}
		}
	}

	// touch began
	void touchBegan(Vector3 position)
	{
		// Any collider the ray hits that is not named "Currect" counts as a wrong answer. Touch is
		// disabled first, the button pulse tweens are stopped before the scale is restored, and
		// the timer is stopped so it cannot also fire a timeout.
		GameObject curTarget = GetTouchObject(position);
		if(curTarget != null ){
			if(curTarget.name.Equals("Currect")){
				isTouchEnable = false;
				Snd_ButtonClick.Play();
				Currect(curTarget);
				StopButtonAction();
				ButtonOriginAction();
				timerStop();
				buttonAction(curTarget);
				CategoryCurrectCounting();
			}else{
				isTouchEnable = false;
				Snd_ButtonClick.Play();
				InCurrect(curTarget);
				StopButtonAction();
				ButtonOriginAction();
				timerStop();
				buttonAction(curTarget);
			}
		}
	}

	/// <summary>
	/// Every category whose medal index matches gets a point, so two categories sharing an index
	/// would both be counted.
	/// </summary>
	private void CategoryCurrectCounting(){
		for(int i=0; i<MedalIndexs.Length; i++){
			if(MedalIndexs[i] == currentQuiz.myMedalIndex){
				QuizCurrect[i]++;
			}
		}
	}

	// touch Release
	void touchRelease(Vector3 position)
	{

	}

	private void buttonAction(GameObject curTarget){
		StartCoroutine("Scheduler_ButtonAction", curTarget);
	}

	/// <summary>
	/// Pushes the button's slot back 0.1 along local z for 0.3 s, then starts a 0.5 s return but
	/// hides the panel after only 0.3 s, so the panel moves while the return is still running.
	/// </summary>
	private IEnumerator Scheduler_ButtonAction(GameObject curTarget){
		iTween.MoveAdd(curTarget.transform.parent.gameObject, iTween.Hash("z", -0.1f, "time", 0.3f, "easeType", iTween.EaseType.easeOutCirc, "isLocal", true, "space", Space.Self));
		yield return new WaitForSeconds(0.3f);
		iTween.MoveAdd(curTarget.transform.parent.gameObject, iTween.Hash("z", 0.1f, "time", 0.5f, "easeType", iTween.EaseType.easeOutCirc, "isLocal", true, "space", Space.Self));
		yield return new WaitForSeconds(0.3f);
		
		HideUi();
	}

	// Get touched Object
	GameObject GetTouchObject(Vector3 position)
	{

		RaycastHit hitFigure = new RaycastHit();
		GameObject targetFigure = null;	// if fails to hit, returns null

		// Casts from the UI camera through the screen point and returns the hit object, or null
		// when nothing is hit.
		Camera cam = Cam_UI;
		Ray ray = cam.ScreenPointToRay(position);
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hitFigure))
		{	
			targetFigure = hitFigure.collider.gameObject;
		}

		return targetFigure;
	}

	/// <summary>
	/// Uses a random correct dialog only when there is more than one; otherwise index 0.
	/// </summary>
	private void Currect(GameObject curObj){
		Snd_Currect.Play();
		isCurrect = true;

		int rndIndex = 0;
		if(currentQuiz.Dialog_Currect.Length > 1){
			rndIndex = Random.Range(0, currentQuiz.Dialog_Currect.Length);
		}

		// BlinkFill reveals the missing front object at AnswerIndex; the effect copies that
		// object's x and y but keeps the prefab's own z.
		if(currentQuiz.myType == EngQuiz_Question.Type.Select_type_BlinkFill){
			currentQuiz.Front_Objects[currentQuiz.AnswerIndex].SetActive(true);
			if(Eff_Appear != null){
				GameObject Eff = Instantiate(Eff_Appear) as GameObject;
				Eff.transform.position = new Vector3(currentQuiz.Front_Objects[currentQuiz.AnswerIndex].transform.position.x,
				                                      currentQuiz.Front_Objects[currentQuiz.AnswerIndex].transform.position.y,
				                                      Eff_Appear.transform.position.z);
				Eff.SetActive(true);
			}
		}

		// With several end actions the one at AnswerIndex is shown, otherwise the single one.
		if(currentQuiz.Dialog_EndAction.Length != 0){
			if(currentQuiz.Dialog_EndAction.Length > 1){
				currentQuiz.Dialog_EndAction[currentQuiz.AnswerIndex].SetActive(true);
			}else{
				currentQuiz.Dialog_EndAction[0].SetActive(true);
			}
			
		}

		currentQuiz.Dialog_Currect[rndIndex].SetActive(true);
		ResultMgr.ResultActive(true, curObj);

	//*******************************************************
	// Save Result
		EngQuizResultCon.SaveQuizResult(currentQuiz.QuestionID , true);
	}

	/// <summary>
	/// Used both for a wrong touch and for a timeout. Select_type_Three questions show no incorrect
	/// dialog here.
	/// </summary>
	private void InCurrect(GameObject curObj){
		Snd_InCurrect.Play();
		isCurrect = false;
		
		int rndIndex = 0;
		if(currentQuiz.Dialog_InCurrect.Length > 1){
			rndIndex = Random.Range(0, currentQuiz.Dialog_InCurrect.Length);
		}

		// BlinkFill reveals the right answer even when the player is wrong.
		if(currentQuiz.myType == EngQuiz_Question.Type.Select_type_BlinkFill){
			currentQuiz.Front_Objects[currentQuiz.AnswerIndex].SetActive(true);
			currentQuiz.Dialog_InCurrect[rndIndex].SetActive(true);
		}else if (currentQuiz.myType == EngQuiz_Question.Type.OX_Type){
			// Dialog 0 when the shown object was the answer, so button 0 was correct; otherwise
			// dialog 1, matching how SetResource placed the marker.
			int temp_index = 0;
			if(currectAnswerIndex == currentQuiz.SelectedIndex){
				temp_index = 0;
			}else{
				temp_index = 1;
			}
			currentQuiz.Dialog_InCurrect[temp_index].SetActive(true);
		}else if(currentQuiz.myType == EngQuiz_Question.Type.Select_type_OwnerSelect){
			currentQuiz.Dialog_InCurrect[rndIndex].SetActive(true);
		}
		ResultMgr.ResultActive(false, curObj);

		//*******************************************************
		// Save Result
		EngQuizResultCon.SaveQuizResult(currentQuiz.QuestionID , false);
	}

	private void HideUi(){
		iTween.MoveTo(UI_Panal, iTween.Hash("position", Pos_Panal_Hide, "time", 0.3f, "easeType", iTween.EaseType.easeOutSine));
	}

	private void SpawnUi(){
		Snd_UIPop.Play();
		isPopUI = true;
		iTween.MoveTo(UI_Panal, iTween.Hash("position", Pos_Panal_Spawn, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
	}

	/// <summary>
	/// In-place shuffle: Random.Range(int, int) excludes its upper bound, so each element swaps
	/// with itself or a later one.
	/// </summary>
	void RandomIndexSorting(int[] ary){
		for(int i=0; i<ary.Length; i++){
			int temp = ary[i];
			int randomIndex = Random.Range(i, ary.Length);
			ary[i] = ary[randomIndex];
			ary[randomIndex] = temp;
		}
	}

	#region TIMER

	private void timerStart(){
		StartCoroutine("Scheduler_Timer");
	}


	// 대기 시간
	IEnumerator Scheduler_Timer()
	{
		// Example with waitMaxTime 15: after a 0.5 s delay, each 1 s tick yields count 14, 13 and
		// so on down to 0. Count 10 shows the selection dialog again; from 5 down the buttons
		// pulse and a digit shows. At 0 the timer waits one more second and times out, about 16.5
		// s after it started.
		yield return new WaitForSeconds (0.5f);

		for ( int i = 0 ; i < waitMaxTime; i++ )
		{
			yield return new WaitForSeconds( 1.0F );
			int count = waitMaxTime - 1 - i;
			if(count == 10){
				if(currentQuiz.isAnotorSelection){
					currentQuiz.mySelection.Dialog_AnothorSelection.SetActive(true);
				}else{
					currentQuiz.mySelection.Dialog_Selection.SetActive(true);
				}
			}

			if(count <= 5) {
				//Action buttons when each 5 to 0 in count
				timerAlertAction();

				if(count == 5){
					
					if(currentQuiz.isAnotorSelection){
						currentQuiz.mySelection.Dialog_AnothorSelection.SetActive(true);
					}else{
						currentQuiz.mySelection.Dialog_Selection.SetActive(true);
					}
				}
				
				//Timer DigitNumbers Visible
				for(int j=0; j<Obj_DigitNumbers.Length; j++){
					Obj_DigitNumbers[j].SetActive(false);
				}
				// Obj_DigitNumbers needs an entry at every index from 0 up to the highest count
				// shown here, at most 5.
				Obj_DigitNumbers[count].SetActive(true);
				
				//Sound Control
				Snd_TimeCount.Play();
				
				Debug.Log("DP_Counting : " + count);
				// The extra one-second wait keeps the 0 digit visible before timerOver hides it.
				if(count == 0){
					Debug.Log("DP_Counting : " + count);
					yield return new WaitForSeconds(1.0F);
					timerOver();
				}


			} else {
				Debug.Log("Counting : " + count);
			}
		
		}
	}

	/// <summary>
	/// No button was touched, so buttonAction never runs; HideUi is called here directly instead.
	/// </summary>
	private void timerOver(){
		Debug.Log("timerOver");
		isTouchEnable = false;

		for(int i=0; i<Obj_DigitNumbers.Length; i++){
			Obj_DigitNumbers[i].SetActive(false);
		}

		InCurrect(Obj_TimeOverMark);
		HideUi();
	}

	private void timerStop(){
		// Stops by the same string name the timer was started with; a pulse already started by
		// Scheduler_AlertAction keeps running.
		StopCoroutine("Scheduler_Timer");

		for(int i=0; i<Obj_DigitNumbers.Length; i++){
			Obj_DigitNumbers[i].SetActive(false);
		}
	}

	private void timerAlertAction(){
		StartCoroutine("Scheduler_AlertAction");
	}

	/// <summary>
	/// One pulse: scale up for 0.5 s, then back for 0.5 s. Started on each of the last six ticks,
	/// so the pulses fill each second.
	/// </summary>
	private IEnumerator Scheduler_AlertAction(){
		ButtonBulkAction();
		yield return new WaitForSeconds(0.5f);
		ButtonOriginAction();
		yield return new WaitForSeconds(0.5f);
	}
	//***********************************************
	//Alert Action Animations
	
	private void StopButtonAction(){
		// Cancels running scale tweens on the slots so ButtonOriginAction's restore is not fought
		// by a pulse.
		for(int i=0; i<Pos_Button.Length;i++){
			iTween.Stop(Pos_Button[i].gameObject);
		}
	}

	private void ButtonBulkAction(){
		Snd_BulkAction.Play();
		for(int i=0; i<Pos_Button.Length;i++){
			// Scales the slots, and the buttons parented under them, to the pulse size.
			iTween.ScaleTo(Pos_Button[i].gameObject, iTween.Hash("scale", BulkScale_buttons, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
		}
	}
	
	private void ButtonOriginAction(){
		for(int i=0; i<Pos_Button.Length;i++){
			// Restores the slots' resting scale, both after a pulse and when an answer is given.
			iTween.ScaleTo(Pos_Button[i].gameObject, iTween.Hash("scale", originScale_buttons, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
		}
	}

	#endregion
}
