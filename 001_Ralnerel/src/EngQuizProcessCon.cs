/*
 * Runs one quiz round: it picks the correct UI item and answer item, fills the on-screen slots
 * with distractors, positions and shows them, plays the question scene, then takes a touch or a
 * timeout and grades the user plus simulated opponents. The expected call order is
 * GenerateAnswerItem and GenerateUIItem, then SetAnswers, PlaceItems, ShowItems and AskQuestion,
 * whose coroutine ends by calling StartQuiz. Once isTouchEnable is set, Update drives ControlInput
 * and CheckRemainTime each frame until one of them calls StopQuiz and starts ProceedSuccess or
 * ProceedFail. indexInfoArr is the slot table every later step reads, and engQuizMainCon holds the
 * shared buttons, LEDs, scores and per-player selections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EngQuizProcessCon : MonoBehaviour {
	/// <summary>
	/// These enums select branches: how the correct items are chosen (GenerateUIItem,
	/// GenerateAnswerItem), whether slot UI and answer indices stay paired (SetAnswers), which
	/// answers are shown and positioned (ShowItems, PlaceItems), and whether answer children toggle
	/// automatically.
	/// </summary>
	public enum GenerateCorrectUIItemType {none, repeatable, notRepeatable};
	public enum GenerateCorrectAnswerItemType {none, repeatable, notRepeatable};
	public enum UIItemMappingType {stationary, random};
	public enum AnswerShowType {all, correctAnswer, OX};
	public enum ItemPosShuffleType {none, random}; 
	public enum AnswerChildActivateType {manual, auto};
	
	/// <summary>
	/// One on-screen slot, pairing an index into uiItemArr with one into answerItemArr; slot i also
	/// owns engQuizMainCon.buttonArr[i] in placement, showing and grading.
	/// </summary>
	public struct IndexInfo
	{
		public int uiItemIndex;
		public int answerItemIndex;
	}
	
	public EngQuizMainCon engQuizMainCon;
	public EngQuizTypeCon engQuizTypeCon;
	
	public GenerateCorrectAnswerItemType generateCorrectAnswerItemType;
	public GenerateCorrectUIItemType generateCorrectUIItemType;
	
	public UIItemMappingType uiItemMappingType;
	public AnswerShowType answerShowType;
	public AnswerChildActivateType answerChildActivateType;
	public ItemPosShuffleType itemPosShuffleType;
	
	public GameObject[] uiItemArr;
	public GameObject[] answerItemArr;
	public GameObject[] showObjArr;
	
	public GameObject[] questionSceneArr;
	public GameObject[] successSceneArr;
	public GameObject[] failSceneArr;
	public GameObject[] correctUIExplainSceneArr;
	public GameObject[] correctAnswerExplainSceneArr;
	public GameObject questionDirectionObj;
	public GameObject explainDirectionObj;
	
	public GameObject correctUIItem;
	public GameObject correctAnswerItem;
	
	public Transform[] uiPlaceFormArr;
	public Transform[] answerPlaceFormArr;
	
	public Camera gameCam;
	public int medalID;
	public int quizID;
	
	/// <summary>
	/// Object last hit by a touch ray; it is set to null when the hit object is not tagged
	/// TouchAble, and SelectPlayerUIs treats null as no answer.
	/// </summary>
	protected GameObject hitObj;
	/// <summary>
	/// Chosen in AskQuestionCoroutine; CheckRemainTime reactivates it at the 10 and 5 second marks
	/// and reads its active state to pause the countdown.
	/// </summary>
	protected GameObject questionScene;
	protected Transform buttonFormParent;
	protected Ray ray;
	protected RaycastHit hit;
	protected bool isTouchEnable = false;
	protected bool isRemainTimeLessFiveSeconds = false;
	protected bool isRemainTimeLessTenSeconds = false;
	protected bool isItemTwinkle = false;
	
	/// <summary>
	/// Copies spawned on each booth screen by SelectPlayerUIs; TurnOffAllLEDs destroys them.
	/// </summary>
	protected GameObject[] objOnScreenArr = new GameObject[EngQuizMainCon.playerNum];
	
	/// <summary>
	/// Countdown in seconds; it is set to float.MaxValue once a touch or timeout ends the round, so
	/// neither the timeout branch nor the digit display can fire again.
	/// </summary>
	protected float remainTime = 15.0f;
	/// <summary>
	/// -1 means unresolved; SetAnswers looks the index up from the matching object reference while
	/// it is still -1.
	/// </summary>
	protected int correctUIItemIndex = -1;
	protected int correctAnswerItemIndex = -1;
	
	/// <summary>
	/// Slot table built by SetAnswers, sized by uiPlaceFormArr; slot 0 holds the correct pair and
	/// later slots hold distractors.
	/// </summary>
	protected IndexInfo[] indexInfoArr;
	
	private void Start(){
		
	}
	
	/// <summary>
	/// Both coroutines are started by name every frame while touch is enabled; each does its check
	/// synchronously and only yields after calling StopQuiz, which stops further starts. A zero
	/// timeScale skips them, freezing the timer.
	/// </summary>
	private void Update (){
		if(Time.timeScale == 0.0f)
			return;

		if(isTouchEnable){
			StartCoroutine("ControlInput");
			StartCoroutine("CheckRemainTime");
		}
	}

	/// <summary>
	/// A ray hit on a TouchAble object ends the round: input and timer stop, the countdown digits
	/// clear and remainTime goes to float.MaxValue. The press animation is awaited before
	/// opponents' picks are generated and everyone is graded, and the result branch compares the
	/// hit object with correctUIItem.
	/// </summary>
	private IEnumerator ControlInput(){
		if(SHGameBase.GetTouch(gameCam, out ray) && Physics.Raycast(ray, out hit)){
			hitObj = hit.transform.gameObject;
			if(hitObj.tag == "TouchAble"){
				StopQuiz();
				gameObject.GetComponent<TwinkleMakeItem>().TwinkleStop();
				ResetDigit();
				isRemainTimeLessFiveSeconds = false;
				remainTime = float.MaxValue;
				
				// The slot index found here also indexes buttonArr, so the button animated is the
				// one placed for the touched item's slot.
				for(int i = 0; i < indexInfoArr.Length; i++){
					if(hitObj == uiItemArr[indexInfoArr[i].uiItemIndex]){
						yield return StartCoroutine("PressButtonCoroutine", i);
						break;
					}
				}
				
				// SelectPlayerUIs must run before GradePlayerUISelects, since grading reads the
				// selections it writes.
				SelectPlayerUIs();
				GradePlayerUISelects();
				
				if(hitObj == correctUIItem)
					StartCoroutine("ProceedSuccess");
				else
					StartCoroutine("ProceedFail");
			}
			else{
				hitObj = null;
			}
		}
	}
	
	/// <summary>
	/// Timer tick for one frame. At 10 s and again at 5 s the question scene is reactivated, once
	/// each, guarded by the two flags.
	/// </summary>
	private IEnumerator CheckRemainTime(){
		
		if(!isRemainTimeLessTenSeconds && remainTime <= 10.0f){
			isRemainTimeLessTenSeconds = true;
			questionScene.SetActive(true);
		}
		
		if(!isRemainTimeLessFiveSeconds && remainTime <= 5.0f){
			isRemainTimeLessFiveSeconds = true;
			questionScene.SetActive(true);
		}
		
		// Before the 5 s mark time keeps running even while the 10 s replay is on screen; after
		// it, time stands still until the scene is deactivated.
		if(!(isRemainTimeLessFiveSeconds && questionScene.activeSelf))
			remainTime -= Time.deltaTime;
		
		if(isRemainTimeLessFiveSeconds && !questionScene.activeSelf){
			if(!isItemTwinkle){
				gameObject.GetComponent<TwinkleMakeItem>().TwinkleStart();
				isItemTwinkle = true;
			}
			
			// The digit shown is (int)(remainTime + 1): remainTime 4.3 gives 5 and 0.2 gives 1;
			// every digit whose index differs is hidden.
			int index = (int)(remainTime + 1.0f);
			for(int i = 0; i < engQuizMainCon.digitNumArr.Length; i++){
				if( i == index )
					engQuizMainCon.digitNumArr[i].SetActive(true);
				else
					engQuizMainCon.digitNumArr[i].SetActive(false);
			}
		}
		
		// The timeout path mirrors the touch path but waits one frame before grading;
		// SelectPlayerUIs then reads whatever hitObj holds, and this branch always ends in
		// ProceedFail.
		if(remainTime < 0.0f){
			StopQuiz();
			gameObject.GetComponent<TwinkleMakeItem>().TwinkleStop();
			isRemainTimeLessFiveSeconds = false;
			remainTime = float.MaxValue;
			
			yield return null;
			
			SelectPlayerUIs();
			GradePlayerUISelects();
			StartCoroutine("ProceedFail");
		}
	}
	
	/// <summary>
	/// none keeps a preassigned correctAnswerItem and only looks up its index, leaving -1 if it is
	/// null or not in the array; repeatable draws uniformly with Random.Range, whose int upper
	/// bound is exclusive; notRepeatable takes the index from engQuizTypeCon.GetChainedIndex.
	/// </summary>
	public void GenerateAnswerItem(){
		if(generateCorrectAnswerItemType == GenerateCorrectAnswerItemType.none){
			if(correctAnswerItem != null){
				for(int i = 0; i < answerItemArr.Length; i++){
					if(correctAnswerItem == answerItemArr[i]){
						correctAnswerItemIndex = i;
						break;
					}
				}
			}
		}
		else if(generateCorrectAnswerItemType == GenerateCorrectAnswerItemType.repeatable){
			correctAnswerItemIndex = Random.Range(0, answerItemArr.Length);
			correctAnswerItem = answerItemArr[correctAnswerItemIndex];
		}
		else if(generateCorrectAnswerItemType == GenerateCorrectAnswerItemType.notRepeatable){
			correctAnswerItemIndex = engQuizTypeCon.GetChainedIndex();
			correctAnswerItem = answerItemArr[correctAnswerItemIndex];
		}
	}
	
	/// <summary>
	/// Same three modes as GenerateAnswerItem, applied to uiItemArr and correctUIItem.
	/// </summary>
	public void GenerateUIItem(){
		if(generateCorrectUIItemType == GenerateCorrectUIItemType.none){
			if(correctUIItem != null){
				for(int i = 0; i < uiItemArr.Length; i++){
					if(correctUIItem == uiItemArr[i]){
						correctUIItemIndex = i;
						break;
					}
				}
			}
		}
		else if(generateCorrectUIItemType == GenerateCorrectUIItemType.repeatable){
			correctUIItemIndex = Random.Range(0, uiItemArr.Length);
			correctUIItem = uiItemArr[correctUIItemIndex];
		}
		else if(generateCorrectUIItemType == GenerateCorrectUIItemType.notRepeatable){
			correctUIItemIndex = engQuizTypeCon.GetChainedIndex();
			correctUIItem = uiItemArr[correctUIItemIndex];
		}
	}
			
	/// <summary>
	/// Resolves any still-unknown correct index from its object, then builds one slot per
	/// uiPlaceFormArr entry. Slot 0 always gets the correct pair and the remaining slots take
	/// distinct shuffled distractors, so uiItemArr (and in random mode answerItemArr) must hold at
	/// least as many items as there are slots, since each later slot consumes one list entry.
	/// </summary>
	public void SetAnswers(){
		if(correctAnswerItemIndex == -1){
			for(int i = 0; i < answerItemArr.Length; i++){
				if(answerItemArr[i] == correctAnswerItem){
					correctAnswerItemIndex = i;
					correctAnswerItem = answerItemArr[i];
					break;
				}
			}
		}
		
		if(correctUIItemIndex == -1){
			for(int i = 0; i < uiItemArr.Length; i++){
				if(uiItemArr[i] == correctUIItem){
					correctUIItemIndex = i;
					correctUIItem = uiItemArr[i];
					break;
				}
			}
		}
		
		indexInfoArr = new IndexInfo[uiPlaceFormArr.Length];
		
		for(int i = 0; i < indexInfoArr.Length; i++){
			indexInfoArr[i] = new IndexInfo();
			indexInfoArr[i].uiItemIndex = -1;
			indexInfoArr[i].answerItemIndex = -1;
		}
		
		// stationary version
		if(uiItemMappingType == UIItemMappingType.stationary){
			// Stationary mode keeps UI and answer indices equal in every slot, so fixing either
			// correct item fixes the other; a known UI index takes precedence over a known answer
			// index.
			for(int i = 0; i < indexInfoArr.Length; i++){
				indexInfoArr[i].uiItemIndex = i;
				indexInfoArr[i].answerItemIndex = i;
			}
			
			if(correctUIItemIndex != -1){
				correctAnswerItemIndex = correctUIItemIndex;
				correctAnswerItem = answerItemArr[correctAnswerItemIndex];
			}
			else if(correctAnswerItemIndex != -1){
				correctUIItemIndex = correctAnswerItemIndex;
				correctUIItem = uiItemArr[correctUIItemIndex];	
			}
			
			// With the identity table, the slot whose answer index matches has the same number as
			// that index, so correctUIItem is reset only when the correct index is below the slot
			// count.
			for(int i = 0; i < answerItemArr.Length; i++){
				if(answerItemArr[i] == correctAnswerItem){
					correctAnswerItemIndex = i;
					break;
				}
			}
			
			for(int i = 0; i < indexInfoArr.Length; i++){
				if(indexInfoArr[i].answerItemIndex == correctAnswerItemIndex){
					correctUIItem = uiItemArr[i];
					correctUIItemIndex = i;
					break;
				}
			}
			
			// Example: 3 slots, 5 UI items and correct index 2; the list {0,1,3,4} is shuffled to,
			// say, {4,0,3,1}, giving slots [2,4,0] for both UI and answer indices.
			indexInfoArr[0].uiItemIndex = correctUIItemIndex;
			indexInfoArr[0].answerItemIndex = correctUIItemIndex;
			
			List<int> uiItemIndexList = new List<int>();
			for(int i = 0; i < uiItemArr.Length; i++) {
				if(i != correctUIItemIndex)
					uiItemIndexList.Add(i);
			}
			
			EngQuizMainCon.ShfflerArr<int>(uiItemIndexList);
			
			for(int i = 1; i < indexInfoArr.Length; i++) {
				indexInfoArr[i].uiItemIndex = uiItemIndexList[0];
				indexInfoArr[i].answerItemIndex = uiItemIndexList[0];
				uiItemIndexList.RemoveAt(0);
			}
		}
		
		// random version
		else if(uiItemMappingType == UIItemMappingType.random){
			// index 0 is always intial information
			indexInfoArr[0].uiItemIndex = correctUIItemIndex;
			indexInfoArr[0].answerItemIndex = correctAnswerItemIndex;
			
			// In random mode UI and answer distractors are shuffled independently, so a slot can
			// pair any wrong UI item with any wrong answer; only slot 0 keeps the correct pairing.
			List<int> uiItemIndexList = new List<int>();
			for(int i = 0; i < uiItemArr.Length; i++) {
				if(i != correctUIItemIndex)
					uiItemIndexList.Add(i);
			}
			
			List<int> answerItemIndexList = new List<int>();
			for(int i = 0; i < answerItemArr.Length; i++) {
				if(i != correctAnswerItemIndex)
					answerItemIndexList.Add(i);
			}
			
			EngQuizMainCon.ShfflerArr<int>(uiItemIndexList);
			EngQuizMainCon.ShfflerArr<int>(answerItemIndexList);
			
			for(int i = 1; i < indexInfoArr.Length; i++) {
				indexInfoArr[i].answerItemIndex = answerItemIndexList[0];
				indexInfoArr[i].uiItemIndex = uiItemIndexList[0];
				answerItemIndexList.RemoveAt(0);
				uiItemIndexList.RemoveAt(0);
			}
		}
		
		// These checks only log; execution continues with the -1 or null values.
		if(correctUIItemIndex == -1)
			Debug.LogError("correctUiItemIndex is -1");
		
		if(correctAnswerItemIndex == -1)
			Debug.LogError("correctAnswerItemIndex is -1");
		
		if(correctUIItem == null)
			Debug.LogError("correctUIItem is null");
		
		if(correctAnswerItem == null)
			Debug.LogError("correctAnswerItem is null");
	}
	
	/// <summary>
	/// Collects per slot the UI place, answer place and button position, the latter from children
	/// named ButtonForm01, ButtonForm02 and so on under TwoButtonForm or ThreeButtonForm; only 2
	/// and 3 slots select a button form. indexArr becomes a random permutation of slot numbers for
	/// the shuffle below.
	/// </summary>
	public void PlaceItems(){
		int[] indexArr = new int[indexInfoArr.Length];
		Vector3[] uiPosArr = new Vector3[indexInfoArr.Length];
		Vector3[] answerPosArr = new Vector3[indexInfoArr.Length];
		Vector3[] buttonPosArr = new Vector3[indexInfoArr.Length];
		
		if(indexInfoArr.Length == 2)
			buttonFormParent = engQuizMainCon.transformStorage.transform.FindChild("TwoButtonForm");
		else if(indexInfoArr.Length == 3)
			buttonFormParent = engQuizMainCon.transformStorage.transform.FindChild("ThreeButtonForm");

		for(int i = 0; i < indexInfoArr.Length; i++){
			indexArr[i] = i;
			uiPosArr[i] = uiPlaceFormArr[i].position;
			answerPosArr[i] = answerPlaceFormArr[i].position;
			buttonPosArr[i] = buttonFormParent.FindChild("ButtonForm" + (i + 1).ToString("00")).position;
		}
		
		EngQuizMainCon.ShuffleArr<int>(indexArr);
		
		// stationary
		for(int i = 0; i < indexInfoArr.Length; i++){
			// Default layout puts slot i at position i, so the correct slot 0 lands on the first
			// UI and answer places and button 0's position.
			answerItemArr[indexInfoArr[i].answerItemIndex].transform.position = answerPosArr[i];
			uiItemArr[indexInfoArr[i].uiItemIndex].transform.position = uiPosArr[i];
			engQuizMainCon.buttonArr[i].transform.position = buttonPosArr[i];
		}
		
		// random
		if(itemPosShuffleType == ItemPosShuffleType.none){
			
		}
		else if(itemPosShuffleType == ItemPosShuffleType.random){
			if(answerShowType == AnswerShowType.all){
				// Slot i moves to position indexArr[i] and button i follows to the same permuted
				// button position, keeping each button under its slot's UI item. Example: indexArr
				// {2,0,1} puts the correct slot at the third position.
				for(int i = 0; i < indexArr.Length; i++) {
					uiItemArr[indexInfoArr[i].uiItemIndex].transform.position = uiPosArr[indexArr[i]];
					answerItemArr[indexInfoArr[i].answerItemIndex].transform.position = answerPosArr[indexArr[i]];
				}
				
				for(int i = 0; i < buttonPosArr.Length; i++){
					engQuizMainCon.buttonArr[i].transform.position = buttonPosArr[indexArr[i]];
				}
			}
			else if(answerShowType == AnswerShowType.correctAnswer){
				// Only the correct answer is shown in this mode, so it alone is pinned to the
				// first answer place while UI items and buttons are permuted.
				answerItemArr[correctAnswerItemIndex].transform.position = answerPlaceFormArr[0].position;
				
				for(int i = 0; i < indexArr.Length; i++) {
					uiItemArr[indexInfoArr[i].uiItemIndex].transform.position = uiPosArr[indexArr[i]];
				}
				
				for(int i = 0; i < buttonPosArr.Length; i++){
					engQuizMainCon.buttonArr[i].transform.position = buttonPosArr[indexArr[i]];
				}
			}
			else if(answerShowType == AnswerShowType.OX)
				answerItemArr[indexInfoArr[0].answerItemIndex].transform.position = answerPlaceFormArr[0].position; // in OX type, indexInfoArr's length is 2.
		}
		
		// When the two UI items are the O and X booths, O is forced to the first UI place and X to
		// the second, overriding any shuffle, and the slot holding each item has its button moved
		// to the matching button position.
		if(uiItemArr.Length == 2 && uiItemArr[0].name.Contains("quizbooth_O") && uiItemArr[1].name.Contains("quizbooth_X")){
			for(int i = 0; i < 2; i++){
				uiItemArr[i].transform.position = uiPlaceFormArr[i].position;
				for(int j = 0; j < indexInfoArr.Length; j++){
					if(indexInfoArr[j].uiItemIndex == i){
						engQuizMainCon.buttonArr[j].transform.position = buttonPosArr[i];
						break; 
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Activates the shared show objects, each slot's UI item and button, and the answers chosen by
	/// answerShowType; OX shows slot 0's answer when correctUIItemIndex is 0 and slot 1's
	/// otherwise.
	/// </summary>
	public void ShowItems(){
		for(int i = 0; i < showObjArr.Length; i++){
			showObjArr[i].SetActive(true);
		}
		
		for(int i = 0; i < indexInfoArr.Length; i++){
			uiItemArr[indexInfoArr[i].uiItemIndex].SetActive(true);
			engQuizMainCon.buttonArr[i].SetActive(true);
		}
		
		if(answerShowType == AnswerShowType.all){
			for(int i = 0; i < indexInfoArr.Length; i++){
				answerItemArr[indexInfoArr[i].answerItemIndex].SetActive(true);
			}
		}
		
		else if(answerShowType == AnswerShowType.correctAnswer){
			correctAnswerItem.SetActive(true);
		}
			
		else if(answerShowType == AnswerShowType.OX){
			if(correctUIItemIndex == 0)
				answerItemArr[indexInfoArr[0].answerItemIndex].SetActive(true);
			else
				answerItemArr[indexInfoArr[1].answerItemIndex].SetActive(true);
		}
		
		if(answerChildActivateType == AnswerChildActivateType.auto)
			SetActiveAnswerChild();
	}
	
	/// <summary>
	/// For each slot, sorts the answer item's children with EngQuizMainCon.CompareGameObjName and
	/// activates the child at the slot's UI index; a slot with uiItemIndex 2 shows the third child
	/// in sorted order, so each answer item needs more children than the largest UI index it is
	/// paired with.
	/// </summary>
	public void SetActiveAnswerChild(){
		for(int i = 0; i < indexInfoArr.Length; i++){
			List<GameObject> childObjDetailList = new List<GameObject>();

			GameObject answerParent = answerItemArr[indexInfoArr[i].answerItemIndex];
			
			for(int j = 0; j < answerParent.transform.childCount; j++){
				childObjDetailList.Add(answerParent.transform.GetChild(j).gameObject);
			}
			
			childObjDetailList.Sort(EngQuizMainCon.CompareGameObjName);
			
			GameObject childObj = childObjDetailList[indexInfoArr[i].uiItemIndex];
			childObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Uses the identical sort and index, so it turns off exactly the child SetActiveAnswerChild
	/// turned on as long as indexInfoArr is unchanged.
	/// </summary>
	public void SetDeactiveAnswerChild(){
		for(int i = 0; i < indexInfoArr.Length; i++){
			List<GameObject> childObjOriginList = new List<GameObject>();
			
			GameObject answerParent = answerItemArr[indexInfoArr[i].answerItemIndex];
			
			for(int j = 0; j < answerParent.transform.childCount; j++){
				childObjOriginList.Add(answerParent.transform.GetChild(j).gameObject);
			}
			
			childObjOriginList.Sort(EngQuizMainCon.CompareGameObjName);
			
			GameObject childObj = childObjOriginList[indexInfoArr[i].uiItemIndex];
			childObj.SetActive(false);
		}
	}
			
	public void AskQuestion(){
		StartCoroutine("AskQuestionCoroutine");
	}
	
	/// <summary>
	/// Raises the item backdrop over one second with iTween, picks the question scene for the
	/// correct item, waits for the move plus one frame, shows the scene, then polls each frame; the
	/// loop only ends once the scene and questionDirectionObj (if set) are both deactivated, and
	/// only then is input enabled.
	/// </summary>
	private IEnumerator AskQuestionCoroutine(){
		float moveTime = 1.0f;
		Vector3 movePos = engQuizMainCon.transformStorage.transform.FindChild("ItemBackUpForm").position;
		engQuizMainCon.PlaySound("ItemBackMoveSound");
		iTween.MoveTo(engQuizMainCon.itemBack, iTween.Hash("position", movePos, "time", moveTime));
		
		// question type
		if(questionSceneArr.Length == 1)
			questionScene = questionSceneArr[0];
		
		else if(answerShowType == AnswerShowType.all)
			questionScene = questionSceneArr[correctAnswerItemIndex];
		
		else if(answerShowType == AnswerShowType.correctAnswer)
			questionScene = questionSceneArr[correctAnswerItemIndex];
		
		else if(answerShowType == AnswerShowType.OX){
			// OX picks the question by the answer index in slot 0 or slot 1, the same rule
			// ShowItems uses for the visible answer.
			if(correctUIItemIndex == 0)
				questionScene = questionSceneArr[indexInfoArr[0].answerItemIndex];
			else
				questionScene = questionSceneArr[indexInfoArr[1].answerItemIndex];
		}
		
		if(questionDirectionObj != null)
			questionDirectionObj.SetActive(true);
		
		yield return new WaitForSeconds(moveTime);
		yield return null;
		
		questionScene.SetActive(true);
		
		while(questionScene.activeSelf || (questionDirectionObj != null && questionDirectionObj.activeSelf))
			yield return null;
		
		StartQuiz();
	}
	
	/// <summary>
	/// Records a correct result and bumps the medal solve count, lowers the backdrop and shows a
	/// random success scene, then waits for that scene to close and for the pending TurnOffAllLEDs
	/// Invoke before hiding items. Yielding on the main controller's TranslateScreen coroutine
	/// makes PlayNextQuiz wait until that transition finishes.
	/// </summary>
	private IEnumerator ProceedSuccess() {
		EngQuizResultCon.SaveQuizResult(quizID, true);
		engQuizMainCon.PlusUserSolveCntInMedalID();
		
		engQuizMainCon.PlaySound("CorrectSound");
		float moveTime = 1.0f;
		Vector3 movePos = engQuizMainCon.transformStorage.transform.FindChild("ItemBackDownForm").position;
		engQuizMainCon.PlaySound("ItemBackMoveSound");
		iTween.MoveTo(engQuizMainCon.itemBack, iTween.Hash("position", movePos, "time", moveTime));
		
		GameObject correctScene = successSceneArr [Random.Range (0, successSceneArr.Length)];
		correctScene.SetActive (true);
		
		if(explainDirectionObj != null)
			explainDirectionObj.SetActive(true);
		
		yield return new WaitForSeconds(moveTime);
		yield return null;
		
		while(correctScene.activeSelf)
			yield return null;

		while(IsInvoking("TurnOffAllLEDs"))
			yield return null;
		
		if(explainDirectionObj != null)
			explainDirectionObj.SetActive(false);
		
		HideItems();
		yield return engQuizMainCon.StartCoroutine("TranslateScreen");
		engQuizMainCon.PlayNextQuiz();
	}

	/// <summary>
	/// Shows an optional random fail scene, then an explanation of the correct UI item and one of
	/// the correct answer, each being the single scene in its array or the one indexed by the
	/// correct index; every wait polls activeSelf. It ends like ProceedSuccess, with the last wait
	/// also covering the LED Invoke.
	/// </summary>
	private IEnumerator ProceedFail() {
		EngQuizResultCon.SaveQuizResult(quizID, false);
		
		engQuizMainCon.PlaySound("IncorrectSound");
		float moveTime = 1.0f;
		Vector3 movePos = engQuizMainCon.transformStorage.transform.FindChild("ItemBackDownForm").position;
		engQuizMainCon.PlaySound("ItemBackMoveSound");
		iTween.MoveTo(engQuizMainCon.itemBack, iTween.Hash("position", movePos, "time", moveTime));
		
		GameObject failScene = null;
		if(failSceneArr.Length >= 1){
			failScene = failSceneArr[Random.Range(0, failSceneArr.Length)];
			failScene.SetActive (true);
		}
		
		yield return new WaitForSeconds(moveTime);
		yield return null;

		while(failScene != null && failScene.activeSelf)
			yield return null;
		
		GameObject explainCorrectScene = null;
		if(correctUIExplainSceneArr != null && correctUIExplainSceneArr.Length != 0){
			if(correctUIExplainSceneArr.Length == 1)
				explainCorrectScene = correctUIExplainSceneArr[0];
			else if(correctUIExplainSceneArr.Length > 1)
				explainCorrectScene = correctUIExplainSceneArr[correctUIItemIndex];
			
			explainCorrectScene.SetActive(true);
		}
		
		if(explainDirectionObj != null)
			explainDirectionObj.SetActive(true);
		
		while(explainCorrectScene != null && explainCorrectScene.activeSelf)
			yield return null;
		
		explainCorrectScene = null;
		if(correctAnswerExplainSceneArr != null && correctAnswerExplainSceneArr.Length != 0){
			if(correctAnswerExplainSceneArr.Length == 1)
				explainCorrectScene = correctAnswerExplainSceneArr[0];
			else if(correctAnswerExplainSceneArr.Length > 1){
				// OX indexes the answer explanation by slot 0's or slot 1's answer, matching
				// ShowItems and AskQuestionCoroutine.
				if(answerShowType == AnswerShowType.OX){
					if(correctUIItemIndex == 0)
						explainCorrectScene = correctAnswerExplainSceneArr[indexInfoArr[0].answerItemIndex];
					else
						explainCorrectScene = correctAnswerExplainSceneArr[indexInfoArr[1].answerItemIndex];
				}
				else
					explainCorrectScene = correctAnswerExplainSceneArr[correctAnswerItemIndex];
			}

			explainCorrectScene.SetActive(true);
		}
		
		while((explainCorrectScene != null && explainCorrectScene.activeSelf) || IsInvoking("TurnOffAllLEDs"))
			yield return null;
		
		if(explainDirectionObj != null)
			explainDirectionObj.SetActive(false);
		
		HideItems();
		yield return engQuizMainCon.StartCoroutine("TranslateScreen");
		engQuizMainCon.PlayNextQuiz();
	}

	/// <summary>
	/// Parents the touched UI item to the button's Button child so it rides along while iTween
	/// pushes the button -0.1 on z and back (ping-pong, 0.2 s each way); after 0.4 s and a frame
	/// the tween stops and parent and both positions are restored, undoing any partial movement.
	/// </summary>
	private IEnumerator PressButtonCoroutine(int buttonIndex){
		engQuizMainCon.PlaySound("ButtonPressSound");
		
		GameObject button = engQuizMainCon.buttonArr[buttonIndex].transform.FindChild("Button").gameObject;
		GameObject uiItem = hitObj;
		Transform uiItemOriginParent = uiItem.transform.parent;
		Vector3 buttonOriginPos = button.transform.position;
		Vector3 uiItemOriginPos = uiItem.transform.position;
		
		uiItem.transform.parent = button.transform;

		iTween.MoveBy(button, iTween.Hash("z", -0.1f, "time", 0.2f, "looptype", iTween.LoopType.pingPong));
		yield return new WaitForSeconds(0.4f);
		yield return null;
		
		iTween.Stop(button);
		uiItem.transform.parent = uiItemOriginParent;
		
		button.transform.position = buttonOriginPos;
		uiItem.transform.position = uiItemOriginPos;
	}
	
	/// <summary>
	/// Player 0 is the user: it records the touched slot's UI index, or -1 when hitObj is null,
	/// which later shows questionMark. Every other player's pick is simulated below.
	/// </summary>
	private void SelectPlayerUIs(){
		for(int i = 0; i < indexInfoArr.Length; i++){
			if(hitObj == null){
				engQuizMainCon.playerSelectUIIndexArr[0] = -1;
				break;
			}
			if(hitObj == uiItemArr[indexInfoArr[i].uiItemIndex]){
				engQuizMainCon.playerSelectUIIndexArr[0] = indexInfoArr[i].uiItemIndex;
				break;
			}
		}
		
		// On the last quiz opponents' picks are set from the scores before this round's grading:
		// userScore counts the user's current answer in advance, maxScore is the best opponent
		// score (floor 0), and at most one top opponent, taken from a shuffled list, gets the
		// correct answer while the rest get random wrong slots. This needs at least one opponent
		// and one slot other than the correct one.
		if(engQuizMainCon.IsLastQuiz()){
			int userScore = engQuizMainCon.playerScoreArr[0];
			if(engQuizMainCon.playerSelectUIIndexArr[0] == correctUIItemIndex)
				userScore++;
			
			int maxScore = 0;
			for(int i = 1; i < engQuizMainCon.playerScoreArr.Length; i++){
				if(maxScore < engQuizMainCon.playerScoreArr[i])
					maxScore = engQuizMainCon.playerScoreArr[i];
			}
			
			List<int> maxScorePlayerList = new List<int>();
			for(int i = 1; i < engQuizMainCon.playerScoreArr.Length; i++){
				if(maxScore == engQuizMainCon.playerScoreArr[i])
					maxScorePlayerList.Add(i);
			}
			EngQuizMainCon.ShfflerArr<int>(maxScorePlayerList);
			
			List<int> wrongUIIndexList = new List<int>();
			for(int i = 0; i < indexInfoArr.Length; i++){
				if(indexInfoArr[i].uiItemIndex != correctUIItemIndex)
					wrongUIIndexList.Add(indexInfoArr[i].uiItemIndex);	
			}
			
			for(int i = 1; i < engQuizMainCon.playerSelectUIIndexArr.Length; i++){
				engQuizMainCon.playerSelectUIIndexArr[i] = wrongUIIndexList[Random.Range(0, wrongUIIndexList.Count)];
			}
			
			// Traces: user at 3 after this answer and top opponent at 3 gives that opponent 4;
			// user 4 against 3 keeps every top opponent wrong, so it stays 4 to 3; user 5 against
			// 3, or 2 against 4, gives one top opponent one more point.
			if(userScore == maxScore){
				int guranteeCorrectPlayerIndex = maxScorePlayerList[0];
				maxScorePlayerList.RemoveAt(0);
				engQuizMainCon.playerSelectUIIndexArr[guranteeCorrectPlayerIndex] = correctUIItemIndex;
				
				for(int i = 0; i < maxScorePlayerList.Count; i++){
					engQuizMainCon.playerSelectUIIndexArr[maxScorePlayerList[i]] = wrongUIIndexList[Random.Range(0, wrongUIIndexList.Count)];
				}
			}
			else if(userScore - 1 == maxScore){
				for(int i = 0; i < maxScorePlayerList.Count; i++){
					engQuizMainCon.playerSelectUIIndexArr[maxScorePlayerList[i]] = wrongUIIndexList[Random.Range(0, wrongUIIndexList.Count)];
				}
			}
			else{
				int guranteeCorrectPlayerIndex = maxScorePlayerList[0];
				maxScorePlayerList.RemoveAt(0);
				engQuizMainCon.playerSelectUIIndexArr[guranteeCorrectPlayerIndex] = correctUIItemIndex;
				
				for(int i = 0; i < maxScorePlayerList.Count; i++){
					engQuizMainCon.playerSelectUIIndexArr[maxScorePlayerList[i]] = wrongUIIndexList[Random.Range(0, wrongUIIndexList.Count)];
				}
			}
		}
		else{
			// Before the last quiz each opponent picks a uniformly random slot, which may be the
			// correct one.
			for(int i = 1; i < engQuizMainCon.playerSelectUIIndexArr.Length; i++){
				engQuizMainCon.playerSelectUIIndexArr[i] = indexInfoArr[Random.Range(0, indexInfoArr.Length)].uiItemIndex;
			}
		}
		
		// Each booth screen gets a fresh copy of the chosen UI item, or questionMark for -1,
		// placed at the screen and scaled to its world scale; objOnScreenArr shares player
		// numbering with quizBoothScreenArr.
		for(int i = 0; i < engQuizMainCon.quizBoothScreenArr.Length; i++){
			GameObject prefab = null;
			
			if(engQuizMainCon.playerSelectUIIndexArr[i] == -1){
				prefab = engQuizMainCon.questionMark;
			}
			else{
    			prefab = uiItemArr[engQuizMainCon.playerSelectUIIndexArr[i]];
			}
 
			GameObject quizBoothScreen = engQuizMainCon.quizBoothScreenArr [i];
			objOnScreenArr[i] = Instantiate (prefab, quizBoothScreen.transform.position, prefab.transform.rotation) as GameObject;
			objOnScreenArr[i].transform.localScale = quizBoothScreen.transform.lossyScale;
			objOnScreenArr[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Compares each pick with correctUIItemIndex: correct sets LED state 1 and adds a point, wrong
	/// sets state 2, and player 0's result is also shown on the main screen LED. The optional
	/// reaction object is activated, and TurnOffAllLEDs is scheduled 3.5 s later for the Proceed
	/// coroutines to wait on.
	/// </summary>
	private void GradePlayerUISelects(){
		float resultWaitTime = 3.5f;
		
		Animator animator = engQuizMainCon.quizScreenLED.GetComponent<Animator>();
		for(int i = 0; i < engQuizMainCon.playerSelectUIIndexArr.Length; i++){
			if(engQuizMainCon.playerSelectUIIndexArr[i] == correctUIItemIndex){
				if (i == 0){
					animator.SetBool("Action", true);
					animator.SetInteger("state", 1);
				}

				// The animator variable is reused; for player 0 it still refers to the screen LED
				// above until it is switched to the booth LED here.
				animator = engQuizMainCon.quizBoothLEDArr[i].GetComponent<Animator>();
				animator.SetBool("Action", true);
				animator.SetInteger("state", 1);
				
				if(engQuizMainCon.playerSuccessReactionArr[i] != null)
					engQuizMainCon.playerSuccessReactionArr[i].SetActive(true);
				engQuizMainCon.playerScoreArr[i]++;
			}
			else{
				if (i == 0){
					animator.SetBool("Action", true);
					animator.SetInteger("state", 2);
				}

				animator = engQuizMainCon.quizBoothLEDArr[i].GetComponent<Animator>();
				animator.SetBool("Action", true);
				animator.SetInteger("state", 2);

				if(engQuizMainCon.playerFailReactionArr[i] != null)
					engQuizMainCon.playerFailReactionArr[i].SetActive(true);
			}
		}
		Invoke("TurnOffAllLEDs", resultWaitTime);
	}
	
	/// <summary>
	/// Clears the Action flag on the screen LED and every booth LED and destroys the booth screen
	/// copies made by SelectPlayerUIs.
	/// </summary>
	private void TurnOffAllLEDs(){
		Animator animator = engQuizMainCon.quizScreenLED.GetComponent<Animator>();
		animator.SetBool("Action", false);
		
		for(int i = 0; i < engQuizMainCon.quizBoothLEDArr.Length; i++){
			animator = engQuizMainCon.quizBoothLEDArr[i].GetComponent<Animator>();
			animator.SetBool("Action", false);
		}
		
		for(int i = 0; i < objOnScreenArr.Length; i++){
			Destroy(objOnScreenArr[i]);
		}
	}
	
	/// <summary>
	/// Reverses ShowItems for the current slot table: hides digits, show objects, each slot's UI
	/// item, answer and button, and the auto-activated answer child.
	/// </summary>
	private void HideItems(){
		ResetDigit();
		for(int i = 0; i < showObjArr.Length; i++){
			showObjArr[i].SetActive(false);
		}
		
		for(int i = 0; i < indexInfoArr.Length; i++){
			uiItemArr[indexInfoArr[i].uiItemIndex].SetActive(false);
			answerItemArr[indexInfoArr[i].answerItemIndex].SetActive(false);
			engQuizMainCon.buttonArr[i].SetActive(false);
		}
		
		if(answerChildActivateType == AnswerChildActivateType.auto)
			SetDeactiveAnswerChild();
	}
	
	private void ResetDigit(){
		for(int i = 0; i < engQuizMainCon.digitNumArr.Length; i++){
			engQuizMainCon.digitNumArr[i].SetActive(false);
		}
	}

	/// <summary>
	/// Touch and timer processing run only while this flag is set; AskQuestionCoroutine sets it
	/// once the question has closed, and both end paths clear it via StopQuiz.
	/// </summary>
	public void StartQuiz(){
		isTouchEnable = true;
	}
	
	public void StopQuiz(){
		isTouchEnable = false;
	}
}
